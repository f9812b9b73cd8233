// Stand-in for Mapster (served only for net6 and later): Adapt<T>() copies the properties of the
// same name and a compatible type.
using System.Linq;

namespace Mapster
{
    public static class TypeAdapterExtensions
    {
        public static T Adapt<T>(this object source)
        {
            var target = System.Activator.CreateInstance<T>();
            foreach (var to in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                var from = source.GetType().GetProperty(to.Name);
                if (from != null && from.CanRead && to.PropertyType.IsAssignableFrom(from.PropertyType))
                {
                    to.SetValue(target, from.GetValue(source));
                }
            }
            return target;
        }
    }
}
