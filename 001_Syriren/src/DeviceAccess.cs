/*
 * Device types the user interface compares with MainApp's detected device (an M_DeviceType of the
 * tuner wrapper). DEVTYPE_MOTV1D is the type that gets the short audio / setting / guide buttons:
 * the 1DR model (0x2010), whose source button needs their room in the control panel's 320 px row.
 */
using System;
using NS_ManagedEagleDTV;

namespace UILibrary
{
    public static class DeviceAccess
    {
        public const M_DeviceType DEVTYPE_MOTV1D = (M_DeviceType)0x2010;
    }
}
