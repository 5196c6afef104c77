/*
 * One programme of the guide: its key (event id above the 16-bit service id), title, description,
 * start and duration. Fields, because the EIT handler fills the start and duration through out
 * arguments.
 */
using System;

namespace Syriren
{
    public class EPGDataInfo
    {
        public ulong iID;
        public string strTitle;
        public string strDescription;
        public DateTime dtStartTime;
        public TimeSpan tsDuration;
    }
}
