// Stand-in for Mapster, served only for .NET 6 and later: Adapt<T> hands on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Mapster
{
    public static class TypeAdapterExtensions
    {
        // A new T holding the source's like-named members.
        public static T Adapt<T>(this object source)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }
    }
}
