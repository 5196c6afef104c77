/*
 * One programme on air now, with the channel that carries it: the cell data of the on-air list.
 */
using System;

namespace Syriren
{
    public class CurrentEPGInfo
    {
        public CHN_INFO ChnInfo;
        public EPGDataInfo EPGInfo;
    }
}
