/*
 * Lists the three verdicts for a message: pass, block or delete.
 */
namespace InterceptorContext
{
    public enum FilterAction
    {
        Pass,
        Block,
        Delete
    }
}
