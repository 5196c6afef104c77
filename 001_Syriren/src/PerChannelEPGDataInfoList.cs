/*
 * Holds one channel's programme guide entries in an untyped list, paired with the channel's index.
 */
using System;



namespace Syriren
{
    public class PerChannelEPGDataInfoList
    {
        /// <summary>
        /// Defaults to -1 rather than 0 until an index is set.
        /// </summary>
        public Int32 iChnIndex = -1;
        
        public System.Collections.ArrayList EPGDataInfoList = new System.Collections.ArrayList();

    }
    
    
}
