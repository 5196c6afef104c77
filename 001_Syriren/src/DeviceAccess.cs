/*
 * Device types the user interface compares with MainApp's detected device (an M_DeviceType of the
 * tuner wrapper). DEVTYPE_MOTV1D is the card type that DeviceName shows as the 1D model.
 */
using System;
using NS_ManagedEagleDTV;

namespace UILibrary
{
    public static class DeviceAccess
    {
        public const M_DeviceType DEVTYPE_MOTV1D = M_DeviceType.M_DEV_TYPE_PCCARD_TYPE1;
    }
}
