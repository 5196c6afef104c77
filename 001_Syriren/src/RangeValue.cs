/*
 * Fixed upper limits on stored channel and recording entries, shared by all code without an
 * instance.
 */
using System;
using System.Xml.Serialization;


namespace Syriren {
    [XmlRoot("AppSetting")]
    public static class RangeValue {



        /// <summary>
        /// Readonly, so these values are set once when the type initializes and cannot change
        /// afterward.
        /// </summary>
        public static readonly Int32 iMaxChnInfo = 99;
        public static readonly Int32 iMaxRecInfo = 999;

    }


}
