/*
 * One channel's details as a value type, so assigning it copies all six fields.
 */
using System;

namespace Syriren
{
    public struct SDTChannelInfo
    {
        /// <summary>
        /// The remote-control number is kept separate from the frequency channel number.
        /// </summary>
        public Int32 iRemokonChnNum;
        public Int32 iFreqChnNum;
        public String strChnName;
        public String strChnProviderName;
        public Int32 iChnType;
        /// <summary>
        /// All service IDs share one string, not a list.
        /// </summary>
        public String strSvcIDs;
    }
}
