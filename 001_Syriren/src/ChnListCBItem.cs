/*
 * One entry of the settings window's channel profile combo boxes: the profile's index and the
 * name the combo box shows.
 */
using System;

namespace Syriren
{
    public class ChnListCBItem
    {
        public int iIndex;
        public string szItemName;

        public override string ToString()
        {
            return szItemName;
        }
    }
}
