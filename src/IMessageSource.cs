/*
 * Lets a handler block or delete a message at its origin.
 */
namespace InterceptorContext
{
    public interface IMessageSource
    {
        void Block();

        void Delete();
    }
}
