/*
 * One channel request handed from the Tune* methods to the tune workers. iTuneType 0 reads iArg
 * as a channel index, AppDBMgr.CHNID_FREQUENCY_CH (1) as a frequency channel (a service ID for
 * radio) and AppDBMgr.CHNID_REMOKON_NO (2) as a remote-control number. A struct, so the worker
 * gets a boxed copy of the request.
 */
using System;

namespace Syriren
{
    public struct TUNE_INFO
    {
        public bool bUpdateGUI;
        public int iTuneType;
        public int iArg;
    }
}
