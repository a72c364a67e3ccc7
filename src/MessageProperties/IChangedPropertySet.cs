/*
 * Minimal contract for a changed-property set: whether the content should be updated.
 */
namespace InterceptorContext.MessageProperties
{
    public interface IChangedPropertySet
    {
        bool UpdateContent { get; }
    }
}
