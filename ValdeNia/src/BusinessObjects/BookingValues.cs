using ValdeNia.DataObjects;

namespace ValdeNia.BusinessObjects
{
    /// <summary>Values of U_BXPSubjectType on OCLG (ParserActivity's valid values).</summary>
    public enum BookingSubject
    {
        Job = 1,
        Setup = 2,
        Error = 3
    }

    /// <summary>Values of U_BXPStatus on OCLG (ParserActivity's valid values).</summary>
    public enum BookingStatus
    {
        Start = 1,
        Complete = 2,
        Partial = 3
    }

    /// <summary>OWOR.Status of a released production order.</summary>
    public static class VVProductionOrderResourceStatus
    {
        public const string Released = "R";
    }

    /// <summary>The serial or batch status of a number that is in stock.</summary>
    public static class BatchSerialStatuses
    {
        public const DTOSerialNumber.VVStatus InStock = DTOSerialNumber.VVStatus.Available;
    }
}
