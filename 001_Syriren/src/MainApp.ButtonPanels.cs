/*
 * Builds the form's skinned control button panel and tabbed data panel from bitmaps in a native
 * resource file, and keeps their buttons enabled or visible to match the operating mode and the
 * attached device. InitControlBtnPanel and InitDataPanel each open ResourceFileName through a
 * ResourceLibrary and fill button records with a size, a command id and face and mask bitmaps.
 * They then wire the click handlers and call RenderGUIResource, returning false if the file is
 * missing, the handle is zero or loading throws. UpdateControlBtnPanelBtnState and
 * DisableChnButtons read the button records InitControlBtnPanel fills in, so it must run first.
 * Both pick a row of the BtnState table from m_CurrAppOpState: 2 for playback, 1 for record, 0 for
 * any other state. UpdateOpenBar reskins the expand bars from AppDmsState.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace Syriren
{
    public partial class MainApp : System.Windows.Forms.Form
    {

        /// <summary>
        /// Reskins both expand bars from AppDmsState. The up/down bar gets the Down end caps and
        /// knob when the state is NOT_OPEN, and the Up set in every other state.
        /// The left/right bar gets the Right set for NOT_OPEN or ONLY_DOWN_OPEN, and the Left set
        /// otherwise. Each outer panel's thickness is taken from its center strip bitmap, so the
        /// bar is exactly one strip thick.
        /// </summary>
        protected void UpdateOpenBar()
        {
            // Set the height of the UpDown panel to match the openbar image
            ExtendUpDownPanel.Height = _bm_Openbar_VCenter.Height;
            // The center strip is tiled, so one short bitmap repeats to fill whatever length the
            // panel is docked to.
            ExtendUpDownPanelCenter.BackgroundImage = _bm_Openbar_VCenter;
            ExtendUpDownPanelCenter.Height = _bm_Openbar_VCenter.Height;
            ExtendUpDownPanelCenter.BackgroundImageLayout = ImageLayout.Tile;

            if (AppDmsState == APP_DIMENSION_STATE.APP_DMS_NOT_OPEN)
            {
                // Change the background image of the up/down panel
                ExtendUpDownPanelLeft.BackgroundImage = _bm_Openbar_Down_Left;
                ExtendUpDownPanelRight.BackgroundImage = _bm_Openbar_Down_Right;
                ExtendUpDownPanelKnob.BackgroundImage = _bm_Openbar_Down_Arrow;
            }
            else
            {
                // Change the background image of the up/down panel
                ExtendUpDownPanelLeft.BackgroundImage = _bm_Openbar_Up_Left;
                ExtendUpDownPanelRight.BackgroundImage = _bm_Openbar_Up_Right;
                ExtendUpDownPanelKnob.BackgroundImage = _bm_Openbar_Up_Arrow;

            }
            // The end-cap cells are always sized from the Down bitmaps, even when the Up bitmaps
            // are shown. Both states therefore share one cell size, and the Up images are drawn
            // into that same cell.
            ExtendUpDownPanelLeft.Width = _bm_Openbar_Down_Left.Width;
            ExtendUpDownPanelLeft.Height = _bm_Openbar_Down_Left.Height;
            ExtendUpDownPanelRight.Width = _bm_Openbar_Down_Right.Width;
            ExtendUpDownPanelRight.Height = _bm_Openbar_Down_Right.Height;

            // Set the width of the LeftRight panel to match the openbar image
            ExtendLeftRightPanel.Width = _bm_Openbar_HCenter.Width;
            ExtendLeftRightPanelCenter.BackgroundImage = _bm_Openbar_HCenter;
            ExtendLeftRightPanelCenter.Width = _bm_Openbar_HCenter.Width;
            ExtendLeftRightPanelCenter.BackgroundImageLayout = ImageLayout.Tile;
            // The condition pairs NOT_OPEN with ONLY_DOWN_OPEN: the data panel opens only after
            // the control buttons.
            if ((AppDmsState == APP_DIMENSION_STATE.APP_DMS_NOT_OPEN) || (AppDmsState == APP_DIMENSION_STATE.APP_DMS_ONLY_DOWN_OPEN))
            {
                // Change the background image of the left/right panel
                ExtendLeftrightPanelBottom.BackgroundImage = _bm_Openbar_Right_Down;
                ExtendLeftRightPanelTop.BackgroundImage = _bm_Openbar_Right_Up;
                ExtendLeftRightPanelKnob.BackgroundImage = _bm_Openbar_Right_Arrow;
            }
            else
            {
                // Change the background image of the left/right panel
                ExtendLeftrightPanelBottom.BackgroundImage = _bm_Openbar_Left_Down;
                ExtendLeftRightPanelTop.BackgroundImage = _bm_Openbar_Left_Up;
                ExtendLeftRightPanelKnob.BackgroundImage = _bm_Openbar_Left_Arrow;
            }
            // As with the up/down caps, the cells are sized from the Right bitmaps whichever
            // direction is currently displayed.
            ExtendLeftrightPanelBottom.Width = _bm_Openbar_Right_Down.Width;
            ExtendLeftrightPanelBottom.Height = _bm_Openbar_Right_Down.Height;
            ExtendLeftRightPanelTop.Width = _bm_Openbar_Right_Up.Width;
            ExtendLeftRightPanelTop.Height = _bm_Openbar_Right_Up.Height;
        }

        /// <summary>
        /// Fills every control panel button record from the resource file, then sets the row gaps,
        /// wires the click and drag bar handlers and renders. It returns false when the file is
        /// absent, when the library handle is zero, or when anything inside the try throws. In
        /// those cases the gaps, handlers and rendering are skipped, but any records assigned
        /// before the failure stay on the panel. It returns true only after RenderGUIResource has
        /// run.
        /// </summary>
        protected bool InitControlBtnPanel()
        {
            // Initialize the buton panel information
            if (File.Exists(ResourceFileName))
            {
                // The bare catch turns any exception from opening the library or loading a bitmap
                // into a false result. Nothing is rethrown or logged.
                try
                {
                    // The using block disposes the library on every exit, including the early
                    // return false inside it.
                    using (ResourceLibrary resLibrary = new ResourceLibrary())
                    {
                        resLibrary.Filename = ResourceFileName;
                        // A zero native handle counts as a failed open. None of the records are
                        // touched in that case.
                        if (!resLibrary.Handle.Equals((IntPtr)0))
                        {

                            ControlBtnPanel.BodyBkgndBitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_CTRLPANEL_BG);
                            // The panel flag is always set true here. Separately, bDisplayFFRW
                            // alone decides below whether BtnFFwd is created and whether Play and
                            // Record use their standard or widened layout.
                            ControlBtnPanel.DisplayFFRWBtn = true;


                            // Skip Forward Button

                            ControlBtnPanel.BtnSkipFront = new ControlPanel.IndvBtnInfo();
                            // Upper-row buttons are 38x27 and share RESID_BTN_UP_MASK. Each
                            // record's command id reuses the resource id of its face bitmap, so
                            // one constant names both the image and the command.
                            ControlBtnPanel.BtnSkipFront.BtnSize = new Size(38, 27);
                            ControlBtnPanel.BtnSkipFront.iBtnCmd = RESID_SKIPFRONT;
                            ControlBtnPanel.BtnSkipFront.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_SKIPFRONT);
                            ControlBtnPanel.BtnSkipFront.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UP_MASK);

                            // Stop Button

                            ControlBtnPanel.BtnStop = new ControlPanel.IndvBtnInfo();
                            ControlBtnPanel.BtnStop.BtnSize = new Size(38, 27);
                            ControlBtnPanel.BtnStop.iBtnCmd = RESID_STOP;
                            ControlBtnPanel.BtnStop.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_STOP);
                            ControlBtnPanel.BtnStop.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UP_MASK);
                            // Play Button

                            ControlBtnPanel.BtnPlay = new ControlPanel.IndvBtnInfo();
                            // With fast-forward shown, Play is 75 wide with the LONG mask. Without
                            // it, Play grows to 95 and uses the _LONG face and LONGEST mask. This
                            // keeps the row width nearly constant: 38+38+75+38+38+75 = 302 with
                            // FFwd, and 38+38+95+38+95 = 304 without.
                            if (bDisplayFFRW)
                            {
                                ControlBtnPanel.BtnPlay.BtnSize = new Size(75, 27);
                                ControlBtnPanel.BtnPlay.iBtnCmd = RESID_PLAY;
                                ControlBtnPanel.BtnPlay.bm_Btn =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_PLAY);
                                ControlBtnPanel.BtnPlay.bm_Btn_Mask =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_BTN_UP_MASK_LONG);
                            }
                            else
                            {
                                ControlBtnPanel.BtnPlay.BtnSize = new Size(95, 27);
                                ControlBtnPanel.BtnPlay.iBtnCmd = RESID_PLAY;
                                ControlBtnPanel.BtnPlay.bm_Btn =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_PLAY_LONG);
                                ControlBtnPanel.BtnPlay.bm_Btn_Mask =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_BTN_UP_MASK_LONGEST);
                            }

                            // Pause Button

                            ControlBtnPanel.BtnPause = new ControlPanel.IndvBtnInfo();
                            ControlBtnPanel.BtnPause.BtnSize = new Size(38, 27);
                            ControlBtnPanel.BtnPause.iBtnCmd = RESID_PAUSE;
                            ControlBtnPanel.BtnPause.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_PAUSE);
                            ControlBtnPanel.BtnPause.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UP_MASK);

                            // FFwd Button

                            if (bDisplayFFRW)
                            {
                                // BtnFFwd is only assigned when bDisplayFFRW is true. Any later
                                // code touching it must check the same flag, as
                                // UpdateControlBtnPanelBtnState does.
                                ControlBtnPanel.BtnFFwd = new ControlPanel.IndvBtnInfo();
                                ControlBtnPanel.BtnFFwd.BtnSize = new Size(38, 27);
                                ControlBtnPanel.BtnFFwd.iBtnCmd = RESID_FORWARD;
                                ControlBtnPanel.BtnFFwd.bm_Btn =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_FORWARD);
                                ControlBtnPanel.BtnFFwd.bm_Btn_Mask =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_BTN_UP_MASK);
                            }
                            // Record Button

                            ControlBtnPanel.BtnRecord = new ControlPanel.IndvBtnInfo();
                            // Record follows the same two widths and masks as Play, so both wide
                            // buttons grow together when FFwd is absent.
                            if (bDisplayFFRW)
                            {
                                ControlBtnPanel.BtnRecord.BtnSize = new Size(75, 27);
                                ControlBtnPanel.BtnRecord.iBtnCmd = RESID_RECORD;
                                ControlBtnPanel.BtnRecord.bm_Btn =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_RECORD);
                                ControlBtnPanel.BtnRecord.bm_Btn_Mask =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_BTN_UP_MASK_LONG);


                            }
                            else
                            {
                                ControlBtnPanel.BtnRecord.BtnSize = new Size(95, 27);
                                ControlBtnPanel.BtnRecord.iBtnCmd = RESID_RECORD;
                                ControlBtnPanel.BtnRecord.bm_Btn =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_RECORD_LONG);
                                ControlBtnPanel.BtnRecord.bm_Btn_Mask =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_BTN_UP_MASK_LONGEST);
                            }

                            // Volume Level Buttons
                            ControlPanel.IndvBtnInfo[] VolLevels = new ControlPanel.IndvBtnInfo[7];
                            // Seven volume level images are loaded from consecutive ids
                            // RESID_NULL+0 to RESID_NULL+6, so the resource file must hold them in
                            // that order. For example, loop index 3 loads RESID_NULL+3 and uses
                            // the same value as its command. Unlike the other buttons, these set
                            // iNumBtnState to 4 and get no mask.
                            for (int loop = 0; loop < 7; loop++)
                            {
                                VolLevels[loop] = new ControlPanel.IndvBtnInfo();
                                VolLevels[loop].BtnSize = new Size(37, 21);
                                VolLevels[loop].iNumBtnState = 4;
                                VolLevels[loop].iBtnCmd = RESID_NULL + loop;
                                VolLevels[loop].bm_Btn =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_NULL + loop);
                            }
                            // The array is handed to the panel only after all seven entries are
                            // filled.
                            ControlBtnPanel.BtnVolLevels = VolLevels;

                            // Volume Down Button

                            ControlBtnPanel.BtnVolDn = new ControlPanel.IndvBtnInfo();
                            // Volume down and channel down use RESID_BTN_LEFTRIGHT_MASK, while
                            // volume up and channel up use the inverted mask. All four are
                            // CONST_TabPanelWidth wide, the same width as the data panel tabs.
                            ControlBtnPanel.BtnVolDn.BtnSize = new Size(CONST_TabPanelWidth,22);
                            ControlBtnPanel.BtnVolDn.iBtnCmd = RESID_VOLUME_DOWN;
                            ControlBtnPanel.BtnVolDn.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_VOLUME_DOWN);
                            ControlBtnPanel.BtnVolDn.bm_Btn_Mask =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_BTN_LEFTRIGHT_MASK);

                            // Volume Up Button

                            ControlBtnPanel.BtnVolUp = new ControlPanel.IndvBtnInfo();
                            ControlBtnPanel.BtnVolUp.BtnSize = new Size(CONST_TabPanelWidth, 22);
                            ControlBtnPanel.BtnVolUp.iBtnCmd = RESID_VOLUME_UP;
                            ControlBtnPanel.BtnVolUp.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_VOLUME_UP);
                            ControlBtnPanel.BtnVolUp.bm_Btn_Mask =
                                    ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                       RESID_BTN_LEFTRIGHT_MASK_INVERTED);

                            // Audio Mode Button
                            ControlBtnPanel.BtnAudioMode = new ControlPanel.IndvBtnInfo();
                            // The short (32x21) and long (48x21) audio mode variants are both
                            // always built. UpdateControlBtnPanelBtnState shows the short one for
                            // DEVTYPE_MOTV1D and the long one for any other device.
                            ControlBtnPanel.BtnAudioMode.BtnSize = new Size(32, 21);
                            ControlBtnPanel.BtnAudioMode.iBtnCmd = RESID_AUDIO_MODE;
                            ControlBtnPanel.BtnAudioMode.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_AUDIO_MODE);
                            ControlBtnPanel.BtnAudioMode.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UPDOWN_MASK_SHORT);

                            // Audio Mode Button (Long version)
                            ControlBtnPanel.BtnAudioModeLong = new ControlPanel.IndvBtnInfo();
                            // The long variant carries its own command id, distinct from the short
                            // one's.
                            ControlBtnPanel.BtnAudioModeLong.BtnSize = new Size(48, 21);
                            ControlBtnPanel.BtnAudioModeLong.iBtnCmd = RESID_AUDIO_MODE_LONG;
                            ControlBtnPanel.BtnAudioModeLong.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_AUDIO_MODE_LONG);
                            ControlBtnPanel.BtnAudioModeLong.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UPDOWN_MASK);

                            // Setting Button
                            ControlBtnPanel.BtnSetting = new ControlPanel.IndvBtnInfo();
                            // Setting follows the same short/long pattern as audio mode: 32 or 48
                            // wide, with the SHORT or plain UPDOWN mask.
                            ControlBtnPanel.BtnSetting.BtnSize = new Size(32, 21);
                            ControlBtnPanel.BtnSetting.iBtnCmd = RESID_SETTING;
                            ControlBtnPanel.BtnSetting.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_SETTING);
                            ControlBtnPanel.BtnSetting.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UPDOWN_MASK_SHORT);

                            // Setting Button (Long version)
                            ControlBtnPanel.BtnSettingLong = new ControlPanel.IndvBtnInfo();
                            ControlBtnPanel.BtnSettingLong.BtnSize = new Size(48, 21);
                            ControlBtnPanel.BtnSettingLong.iBtnCmd = RESID_SETTING_LONG;
                            ControlBtnPanel.BtnSettingLong.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_SETTING_LONG);
                            ControlBtnPanel.BtnSettingLong.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UPDOWN_MASK);

                            // EPG Search Button
                            ControlBtnPanel.BtnGuide = new ControlPanel.IndvBtnInfo();
                            // The guide button is 40 wide with the L3PIX mask. That mask is shared
                            // with the source buttons and the data panel's Reload and Back
                            // buttons.
                            ControlBtnPanel.BtnGuide.BtnSize = new Size(40, 21);
                            ControlBtnPanel.BtnGuide.iBtnCmd = RESID_GUIDE;
                            ControlBtnPanel.BtnGuide.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_GUIDE);
                            ControlBtnPanel.BtnGuide.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UPDOWN_MASK_L3PIX);

                            // EPG Search Button (Long version)
                            ControlBtnPanel.BtnGuideLong = new ControlPanel.IndvBtnInfo();
                            ControlBtnPanel.BtnGuideLong.BtnSize = new Size(48, 21);
                            ControlBtnPanel.BtnGuideLong.iBtnCmd = RESID_GUIDE_LONG;
                            ControlBtnPanel.BtnGuideLong.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_GUIDE_LONG);
                            ControlBtnPanel.BtnGuideLong.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UPDOWN_MASK);

                            // Source TV Button
                            ControlBtnPanel.BtnSrcTV = new ControlPanel.IndvBtnInfo();
                            // The TV and radio source buttons are always built. Whether they are
                            // shown is decided later from DeviceName and the current preview
                            // source.
                            ControlBtnPanel.BtnSrcTV.BtnSize = new Size(40, 21);
                            ControlBtnPanel.BtnSrcTV.iBtnCmd = RESID_SRCTV;
                            ControlBtnPanel.BtnSrcTV.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_SRCTV);
                            ControlBtnPanel.BtnSrcTV.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UPDOWN_MASK_L3PIX);

                            // Source RD Button
                            ControlBtnPanel.BtnSrcRD = new ControlPanel.IndvBtnInfo();
                            ControlBtnPanel.BtnSrcRD.BtnSize = new Size(40, 21);
                            ControlBtnPanel.BtnSrcRD.iBtnCmd = RESID_SRCRD;
                            ControlBtnPanel.BtnSrcRD.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_SRCRD);
                            ControlBtnPanel.BtnSrcRD.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_UPDOWN_MASK_L3PIX);

                            // Channel Up Button
                            ControlBtnPanel.BtnChnUp = new ControlPanel.IndvBtnInfo();
                            ControlBtnPanel.BtnChnUp.BtnSize = new Size(CONST_TabPanelWidth, 22);
                            ControlBtnPanel.BtnChnUp.iBtnCmd = RESID_CHNUP;
                            ControlBtnPanel.BtnChnUp.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_CHNUP);
                            ControlBtnPanel.BtnChnUp.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_LEFTRIGHT_MASK_INVERTED);

                            // Channel Numerical Pad Button
                            ControlBtnPanel.BtnChn = new ControlPanel.IndvBtnInfo();
                            // The numeric channel pad button is 21x22 and is the only control
                            // panel button here without a mask bitmap.
                            ControlBtnPanel.BtnChn.BtnSize = new Size(21, 22);
                            ControlBtnPanel.BtnChn.iBtnCmd = RESID_CHN;
                            ControlBtnPanel.BtnChn.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_CHN);

                            // Channel Down Button
                            ControlBtnPanel.BtnChnDn = new ControlPanel.IndvBtnInfo();
                            ControlBtnPanel.BtnChnDn.BtnSize = new Size(CONST_TabPanelWidth, 22);
                            ControlBtnPanel.BtnChnDn.iBtnCmd = RESID_CHNDN;
                            ControlBtnPanel.BtnChnDn.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_CHNDN);
                            ControlBtnPanel.BtnChnDn.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_LEFTRIGHT_MASK);

                            // Drag Bar Info
                            ControlBtnPanel.BtnDragBar = new ControlPanel.DragBtnInfo();
                            // The drag bar starts at value 0 and disabled. UpdateDragBarPosition
                            // is called only after iCurVal is set, so the thumb is placed from
                            // that starting value.
                            ControlBtnPanel.BtnDragBar.BtnSize = new Size(21, 13);
                            ControlBtnPanel.BtnDragBar.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_DRAGBAR);
                            ControlBtnPanel.BtnDragBar.iCurVal = 0;
                            ControlBtnPanel.EnableBtnDragBar = false;

                            ControlBtnPanel.UpdateDragBarPosition();
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // File does not exist
                return false;
            }

            // The row gaps are set only on the success path, after the library has been disposed.
            ControlBtnPanel.UpperRowBtnGap = 2;
            ControlBtnPanel.LowerRowBtnGap = 2;
            ControlBtnPanel.UpperLowerRowBtnGap = 7;

            // Set the event handlers for button press
            ControlBtnPanel.SetBtnClickEvent(ControlBtnClicked_Event);
            ControlBtnPanel.SetDragBarPosChangedEvent(DragbarPosChanged_Event);

            // Rendering comes last, once every record, the gaps and both event handlers are in
            // place.
            ControlBtnPanel.RenderGUIResource();
            return true;
        }
        /// <summary>
        /// Sets each control button's Enabled flag from the BtnState row for the current mode, or
        /// false for all of them when bEnable is false. Columns map as 0 skip, 2 stop, 3 pause, 4
        /// play, 5 fast-forward, 6 record, 7 volume down, 9 volume up, 10 audio mode, 11 setting,
        /// 12 guide, 13 both sources, and 14 to 16 channel down, pad and up. Columns 1 and 8 are
        /// not read. For example, in record mode with bEnable true, Stop takes BtnState[1,2].
        /// </summary>
        protected void UpdateControlBtnPanelBtnState(bool bEnable)
        {
            int iBtnStateRow;

            // Playback maps to row 2 and record to row 1. Every other value of m_CurrAppOpState
            // falls to row 0.
            if (m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK)
            {
                iBtnStateRow = 2;
            }
            else if (m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD)
            {
                iBtnStateRow = 1;
            }
            else
            {
                iBtnStateRow = 0;
            }
            ControlBtnPanel.BtnSkipFront.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 0] : false;
            ControlBtnPanel.BtnStop.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 2] : false;
            ControlBtnPanel.BtnPause.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 3] : false;
            ControlBtnPanel.BtnPlay.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 4] : false;
            if (bDisplayFFRW)
            {
                // The guard is needed because BtnFFwd is never created when bDisplayFFRW is false.
                ControlBtnPanel.BtnFFwd.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 5] : false;
            }
            ControlBtnPanel.BtnRecord.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 6] : false;
            ControlBtnPanel.BtnVolDn.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 7] : false;
            ControlBtnPanel.BtnVolUp.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 9] : false;
            // Only the variant that is made visible at the end of this method receives the
            // computed Enabled value. The hidden variant keeps whatever Enabled flag it had
            // before.
            if (m_dtDeviceAvail == UILibrary.DeviceAccess.DEVTYPE_MOTV1D)
            {
                ControlBtnPanel.BtnAudioMode.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 10] : false;
                ControlBtnPanel.BtnSetting.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 11] : false;
                // While the current and next guide scan is running, the guide button is forced off
                // even when bEnable is true. When column 12 is false, the else branch yields false
                // anyway, so the guide is enabled only when the flag is true, scanning is off and
                // bEnable is true.
                if ((BtnState[iBtnStateRow, 12] == true) && m_bCurrScanningCurrEPG == true)
                {	// Force Gray-out in case scanning 'Current & Next' EPG
                    ControlBtnPanel.BtnGuide.BtnCtrl.Enabled = false;
                }
                else
                {
                    ControlBtnPanel.BtnGuide.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 12] : false;
                }
            }
            else
            {
                ControlBtnPanel.BtnAudioModeLong.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 10] : false;
                ControlBtnPanel.BtnSettingLong.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 11] : false;
                if ((BtnState[iBtnStateRow, 12] == true) && m_bCurrScanningCurrEPG == true)
                {	// Force Gray-out in case scanning 'Current & Next' EPG
                    ControlBtnPanel.BtnGuideLong.BtnCtrl.Enabled = false;
                }
                else
                {
                    ControlBtnPanel.BtnGuideLong.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 12] : false;
                }
            }
            // Only the device named Text_MoTV1DR gets source buttons, both enabled from column 13.
            // The button for the source already in use is hidden: iCurrPvwSource TV hides TV and
            // shows radio, radio hides radio and shows TV, and any other value shows both. For every
            // other device both are hidden and disabled regardless of bEnable.
            if (DeviceName == Text_MoTV1DR)
            {
                ControlBtnPanel.BtnSrcTV.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 13] : false;
                ControlBtnPanel.BtnSrcRD.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 13] : false;

                ControlBtnPanel.BtnSrcTV.BtnCtrl.Visible = m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV ? false : true;
                ControlBtnPanel.BtnSrcRD.BtnCtrl.Visible = m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_RADIO ? false : true;
            }
            else
            {
                ControlBtnPanel.BtnSrcTV.BtnCtrl.Enabled = false;
                ControlBtnPanel.BtnSrcRD.BtnCtrl.Enabled = false;
                ControlBtnPanel.BtnSrcTV.BtnCtrl.Visible = false;
                ControlBtnPanel.BtnSrcRD.BtnCtrl.Visible = false;
            }
            ControlBtnPanel.BtnChnDn.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 14] : false;
            ControlBtnPanel.BtnChn.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 15] : false;
            ControlBtnPanel.BtnChnUp.BtnCtrl.Enabled = bEnable ? BtnState[iBtnStateRow, 16] : false;

            // These lines overwrite the values taken from columns 7 and 9 above, so the volume
            // buttons follow bEnable alone in every mode.
            ControlBtnPanel.EnableVolumeBtn = bEnable;
            ControlBtnPanel.BtnVolUp.BtnCtrl.Enabled = bEnable;
            ControlBtnPanel.BtnVolDn.BtnCtrl.Enabled = bEnable;

            // Visibility of each short/long pair is reset on every call from the device type, so
            // exactly one variant of audio mode, setting and guide is shown.
            ControlBtnPanel.BtnAudioMode.BtnCtrl.Visible = (m_dtDeviceAvail == UILibrary.DeviceAccess.DEVTYPE_MOTV1D);
            ControlBtnPanel.BtnAudioModeLong.BtnCtrl.Visible = !(m_dtDeviceAvail == UILibrary.DeviceAccess.DEVTYPE_MOTV1D);

            ControlBtnPanel.BtnSetting.BtnCtrl.Visible = (m_dtDeviceAvail == UILibrary.DeviceAccess.DEVTYPE_MOTV1D);
            ControlBtnPanel.BtnSettingLong.BtnCtrl.Visible = !(m_dtDeviceAvail == UILibrary.DeviceAccess.DEVTYPE_MOTV1D);

            ControlBtnPanel.BtnGuide.BtnCtrl.Visible = (m_dtDeviceAvail == UILibrary.DeviceAccess.DEVTYPE_MOTV1D);
            ControlBtnPanel.BtnGuideLong.BtnCtrl.Visible = !(m_dtDeviceAvail == UILibrary.DeviceAccess.DEVTYPE_MOTV1D);
        }

        /// <summary>
        /// Touches only the three channel buttons. Passing true disables them all. Passing false
        /// restores the current mode's BtnState columns 14 to 16 and does not consult the bEnable
        /// last given to UpdateControlBtnPanelBtnState. For example, in playback with false,
        /// channel up takes BtnState[2,16].
        /// </summary>
        protected void DisableChnButtons(bool bDisable)
        {
            int iBtnStateRow;
            if (m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK)
            {
                iBtnStateRow = 2;
            }
            else if (m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD)
            {
                iBtnStateRow = 1;
            }
            else
            {
                iBtnStateRow = 0;
            }
            ControlBtnPanel.BtnChnDn.BtnCtrl.Enabled = !bDisable && BtnState[iBtnStateRow, 14];
            ControlBtnPanel.BtnChn.BtnCtrl.Enabled = !bDisable && BtnState[iBtnStateRow, 15];
            ControlBtnPanel.BtnChnUp.BtnCtrl.Enabled = !bDisable && BtnState[iBtnStateRow, 16];
        }

        /// <summary>
        /// Refreshes the panel's resources, then repositions the drag bar so the thumb is drawn
        /// against the refreshed layout.
        /// </summary>
        protected void UpdateControlBtnPanel()
        {
            ControlBtnPanel.UpdateGUIResource();
            ControlBtnPanel.UpdateDragBarPosition();
        }

        /// <summary>
        /// Disables or re-enables the three tabs and the Back button together. The Reload button is
        /// left as it is.
        /// </summary>
        protected void DisableDataPanel(bool bDisable)
        {
            DataPanel_Inst.TabBtn_TV.BtnCtrl.Enabled = !bDisable;

            DataPanel_Inst.TabBtn_Record.BtnCtrl.Enabled = !bDisable;
            DataPanel_Inst.TabBtn_Data.BtnCtrl.Enabled = !bDisable;
            DataPanel_Inst.Button_Back.BtnCtrl.Enabled = !bDisable;
        }
        /// <summary>
        /// Touches only the Record and Data tabs and leaves the TV tab alone. These helpers write
        /// the same Enabled flags, so the last call wins. For example,
        /// DisableTabBtnDuringScan(false) re-enables the Record tab even after
        /// DisableDataPanel(true).
        /// </summary>
        protected void DisableTabBtnDuringScan(bool bDisable)
        {
            DataPanel_Inst.TabBtn_Record.BtnCtrl.Enabled = !bDisable;
            DataPanel_Inst.TabBtn_Data.BtnCtrl.Enabled = !bDisable;
        }
        /// <summary>
        /// Touches only the TV tab, the one that DisableTabBtnDuringScan leaves untouched.
        /// </summary>
        protected void DisableTabBtnDuringPlayback(bool bDisable)
        {
            DataPanel_Inst.TabBtn_TV.BtnCtrl.Enabled = !bDisable;
        }

        /// <summary>
        /// Loads the data panel's backgrounds, navigation bar images, three tab buttons, Reload and
        /// Back buttons, and the five navigation button images. It then wires the click and
        /// wait-cancel handlers, renders, and switches to the data view. The failure cases match
        /// InitControlBtnPanel: missing file, zero handle or any exception returns false, and
        /// handlers, rendering and the view mode change are skipped.
        /// </summary>
        protected bool InitDataPanel()
        {
            // Initialize the buton panel information
            if (File.Exists(ResourceFileName))
            {
                // Any exception in loading, including an out-of-range write to NaviBtnCmdArr
                // below, is caught here and reported as false.
                try
                {
                    using (ResourceLibrary resLibrary = new ResourceLibrary())
                    {
                        resLibrary.Filename = ResourceFileName;
                        // A zero handle ends the method with false, and the using block still
                        // disposes the library.
                        if (!resLibrary.Handle.Equals((IntPtr)0))
                        {
                            // Three separate backgrounds are assigned: one for the tab strip, one
                            // for the navigation area and one for the data body.
                            DataPanel_Inst.TabBaseBkgndBitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_TABPANEL_BG);
                            DataPanel_Inst.NaviBaseBkgndBitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_NAVIPANEL_BG);
                            DataPanel_Inst.DataBodyBaseBkgndBitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_DATAPANEL_BG);

                            DataPanel_Inst.NaviBar_Base_Out_Bitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_EMPTYRECT);
                            DataPanel_Inst.NaviBar_Base_In_Bitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_EMPTYRECTWITHBR);
                            DataPanel_Inst.NaviPanelType = 1;
                            // All three tabs are CONST_TabPanelWidth by 102 and share
                            // RESID_BTN_TAB_MASK. As on the control panel, each command id reuses
                            // the tab's bitmap id.
                            DataPanel_Inst.TabBtn_TV = new DataPanel.IndvBtnInfo();
                            DataPanel_Inst.TabBtn_TV.BtnSize = new Size(CONST_TabPanelWidth, 102);
                            DataPanel_Inst.TabBtn_TV.iBtnCmd = RESID_TABBTN_TV;
                            DataPanel_Inst.TabBtn_TV.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_TABBTN_TV);
                            DataPanel_Inst.TabBtn_TV.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_TAB_MASK);

                            DataPanel_Inst.TabBtn_Record = new DataPanel.IndvBtnInfo();
                            DataPanel_Inst.TabBtn_Record.BtnSize = new Size(CONST_TabPanelWidth, 102);
                            DataPanel_Inst.TabBtn_Record.iBtnCmd = RESID_TABBTN_RECORD;
                            DataPanel_Inst.TabBtn_Record.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_TABBTN_RECORD);
                            DataPanel_Inst.TabBtn_Record.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_TAB_MASK);


                            DataPanel_Inst.TabBtn_Data = new DataPanel.IndvBtnInfo();
                            DataPanel_Inst.TabBtn_Data.BtnSize = new Size(CONST_TabPanelWidth, 102);
                            DataPanel_Inst.TabBtn_Data.iBtnCmd = RESID_TABBTN_DATA;
                            DataPanel_Inst.TabBtn_Data.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_TABBTN_DATA);
                            DataPanel_Inst.TabBtn_Data.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                   RESID_BTN_TAB_MASK);


                            // Reload and Back are 40x21 with the same L3PIX mask as the guide and
                            // source buttons. Of the two, only Back is affected by
                            // DisableDataPanel.
                            DataPanel_Inst.Button_Reload = new DataPanel.IndvBtnInfo();
                            DataPanel_Inst.Button_Reload.BtnSize = new Size(40, 21);
                            DataPanel_Inst.Button_Reload.iBtnCmd = RESID_BTN_RELOAD;
                            DataPanel_Inst.Button_Reload.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                    RESID_BTN_RELOAD);
                            DataPanel_Inst.Button_Reload.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                    RESID_BTN_UPDOWN_MASK_L3PIX);

                            DataPanel_Inst.Button_Back = new DataPanel.IndvBtnInfo();
                            DataPanel_Inst.Button_Back.BtnSize = new Size(40, 21);
                            DataPanel_Inst.Button_Back.iBtnCmd = RESID_BTN_BACK;
                            DataPanel_Inst.Button_Back.bm_Btn =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                    RESID_BTN_BACK);
                            DataPanel_Inst.Button_Back.bm_Btn_Mask =
                                ResourceLibrary.LoadBitmapResource(resLibrary,
                                                                    RESID_BTN_UPDOWN_MASK_L3PIX);


                            // The navigation control uses one mask, one normal image and one
                            // pressed image per direction plus enter, rather than a separate
                            // button record for each.
                            DataPanel_Inst.NaviBtn_Mask_Bitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_NAVIBTN_MASK);
                            DataPanel_Inst.NaviBtn_Norm_Bitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_NAVIBTN_NORM);
                            DataPanel_Inst.NaviBtn_EnterPressed_Bitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_NAVIBTN_ENTERPRESSED);
                            DataPanel_Inst.NaviBtn_UpPressed_Bitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_NAVIBTN_UPPRESSED);
                            DataPanel_Inst.NaviBtn_DownPressed_Bitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_NAVIBTN_DOWNPRESSED);
                            DataPanel_Inst.NaviBtn_LeftPressed_Bitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_NAVIBTN_LEFTPRESSED);
                            DataPanel_Inst.NaviBtn_RightPressed_Bitmap =
                                ResourceLibrary.LoadBitmapResource(resLibrary, RESID_NAVIBTN_RIGHTPRESSED);
                            // Slots 0 to 4 hold enter, up, down, left and right, in that order,
                            // and reuse the pressed-state bitmap ids as command ids. NaviBtnCmdArr
                            // must already exist with at least five slots, or the write throws and
                            // the method returns false.
                            DataPanel_Inst.NaviBtnCmdArr[0] = RESID_NAVIBTN_ENTERPRESSED;
                            DataPanel_Inst.NaviBtnCmdArr[1] = RESID_NAVIBTN_UPPRESSED;
                            DataPanel_Inst.NaviBtnCmdArr[2] = RESID_NAVIBTN_DOWNPRESSED;
                            DataPanel_Inst.NaviBtnCmdArr[3] = RESID_NAVIBTN_LEFTPRESSED;
                            DataPanel_Inst.NaviBtnCmdArr[4] = RESID_NAVIBTN_RIGHTPRESSED;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // File does not exist
                return false;
            }

            // Set the event handlers for button press
            DataPanel_Inst.SetBtnClickEvent(DataBtnClicked_Event);
            // The wait-cancel handler is wired together with the click handler, before rendering.
            DataPanel_Inst.SetWaitCancelEvent(DataPanelWaitCancel_Event);
            DataPanel_Inst.RenderGUIResource();

            // The view mode is set only after rendering, so a successful init always leaves the
            // panel in the data view.
            DataPanel_Inst.CurrViewMode = DataPanel.ViewMode.ViewMode_Data;
            return true;
        }


    }
}
