/*
 * What ScheSettingForm is opened for: a new schedule, an edit of a stored one, or a schedule
 * prefilled from a programme of the guide (EPG) or from an iEPG reservation.
 */
using System;

namespace Syriren
{
    public enum OperationType
    {
        AddNew,
        Modify,
        AddEPG,
        AddIEPG,
    }
}
