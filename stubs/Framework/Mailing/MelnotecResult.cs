// Stand-in for the maker's framework library: the outcome of a scan.
namespace Enterprise.Common.Melnotec
{
    public enum MelnotecResult
    {
        AllClear,
        Failed
    }
}
