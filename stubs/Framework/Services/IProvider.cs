// Stand-in for the maker's framework library: a source of services.
namespace Enterprise.Common.Services
{
    public interface IProvider
    {
        T GetService<T>();
    }
}
