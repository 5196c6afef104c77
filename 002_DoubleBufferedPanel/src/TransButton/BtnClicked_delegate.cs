/*
 * Click notification shared by the skinned panels (ControlPanel, DataPanel) and the program's own
 * bars: the clicked button's command number. In the global namespace so that every part sees the
 * one type.
 */
public delegate void BtnClicked_delegate(int iCmdID);
