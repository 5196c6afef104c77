/*
 * Command ids the control and data panel handlers switch on, the result codes of the background
 * workers, and the delegates used to call back into the window from other threads. A panel button
 * sends its RESID_* id, so each command has the id of the button that reaches it.
 */
using System;

namespace Syriren
{
	public partial class MainApp
	{
		#region Control panel commands

		// The seven volume-level images all toggle mute.
		public const int CTBTN_MUTE = RESID_NULL;
		public const int CTBTN_MUTE1 = RESID_NULL + 1;
		public const int CTBTN_MUTE2 = RESID_NULL + 2;
		public const int CTBTN_MUTE3 = RESID_NULL + 3;
		public const int CTBTN_MUTE4 = RESID_NULL + 4;
		public const int CTBTN_MUTE5 = RESID_NULL + 5;
		public const int CTBTN_MUTE6 = RESID_NULL + 6;
		public const int CTBTN_VOLUMP = RESID_VOLUME_UP;
		public const int CTBTN_VOLDOWN = RESID_VOLUME_DOWN;
		public const int CTBTN_SOUND = RESID_AUDIO_MODE;
		public const int CTBTN_SOUND_LONG = RESID_AUDIO_MODE_LONG;
		public const int CTBTN_SET = RESID_SETTING;
		public const int CTBTN_SET_LONG = RESID_SETTING_LONG;
		public const int CTBTN_LIST = RESID_GUIDE;
		public const int CTBTN_LIST_LONG = RESID_GUIDE_LONG;
		public const int CTBTN_FASTFORWARD = RESID_FORWARD;
		public const int CTBTN_REC = RESID_RECORD;
		public const int CTBTN_CHN = RESID_CHN;
		public const int CTBTN_TV = RESID_SRCTV;
		public const int CTBTN_RADIO = RESID_SRCRD;
		public const int CTBTN_NEXT = RESID_CHNUP;
		public const int CTBTN_PRE = RESID_CHNDN;
		// Stop is the only transport button enabled while recording, and FINISH is the only case
		// that ends a recording or leaves playback.
		public const int CTBTN_FINISH = RESID_STOP;
		// Skip-to-front stops the file and plays it again from the start.
		public const int CTBTN_SKIPFRONT = RESID_SKIPFRONT;
		// Pause toggles pause; Play resumes, or goes back to normal speed from fast-forward.
		public const int CTBTN_PAUSE = RESID_PAUSE;
		public const int CTBTN_PLAY = RESID_PLAY;
		// No button sends it: playback is left through the TV and radio buttons.
		public const int CTBTN_BACK = -1;

		#endregion

		#region Data panel commands

		public const int CTBTN_DATA_LIST = RESID_TABBTN_TV;
		public const int CTBTN_DATA_HIST = RESID_TABBTN_RECORD;
		public const int CTBTN_DATA_TABLE = RESID_TABBTN_DATA;
		// The pad, Back and Reload are forwarded to ProcessNaviButton, whose M_NAVI_CMD_ID keys
		// have the same ids.
		public const int CTBTN_DATA_NAVI_ENTER = RESID_NAVIBTN_ENTERPRESSED;
		public const int CTBTN_DATA_NAVI_UP = RESID_NAVIBTN_UPPRESSED;
		public const int CTBTN_DATA_NAVI_DOWN = RESID_NAVIBTN_DOWNPRESSED;
		public const int CTBTN_DATA_NAVI_LEFT = RESID_NAVIBTN_LEFTPRESSED;
		public const int CTBTN_DATA_NAVI_RIGHT = RESID_NAVIBTN_RIGHTPRESSED;
		public const int CTBTN_DATA_BACK = RESID_BTN_BACK;
		public const int CTBTN_DATA_RELOAD = RESID_BTN_RELOAD;

		#endregion

		#region Worker codes

		// InitDevice_Part1 starts the power-on worker with 1, PlayFile's return to preview with
		// the reset-to-preview init type.
		private const int WORKER_ARG_POWERON_PART1 = 1;
		private const int WORKER_ARG_POWERON_PART1_FROMPLAYBACK = (int)ISDBDevInitType.DEV_INIT_TYPE_RESET_TO_PREVIEW;
		private const int WORKER_RET_POWERON_PART1_SUCCESS = 1;
		private const int WORKER_RET_POWERON_PART1_FAIL = 2;
		private const int WORKER_RET_POWERON_PART1_FROMPLAYBACK_SUCCESS = 3;
		private const int WORKER_RET_POWERON_PART1_FROMPLAYBACK_FAIL = 4;
		// The tune completions read "greater than NO_GUI" as "update the GUI".
		private const int WORKER_RET_CHNTUNE_NO_GUI = 0;
		private const int WORKER_RET_UPDATEGUI = 1;

		#endregion

		public delegate void ProcessParametersDelegate(object sender, string[] args);
		private delegate void Delegate_ExitDevNotAvail();
	}
}
