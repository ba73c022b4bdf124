using System;
using System.Reflection;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// Provides a mechanism to update the value of a property of an object that is declared as dynamic.
    /// </summary>
    public class DynamicObjectUpdater
    {
        public static void SetProperty(object target, string propertyName, object value, out object oldValue)
        {
            // Looks up a public property by its exact, case-sensitive name. An unknown name raises
            // ModelUpdateException.
            PropertyInfo property = target.GetType().GetProperty(propertyName);
            if (property == null)
            {
                throw new ModelUpdateException($"Object of type '{target.GetType().Name}' does not have a property named '{propertyName}'.");
            }

            // The previous value is captured before anything is written.
            oldValue = property.GetValue(target);
            TypeInfo propertyType = property.PropertyType.GetTypeInfo();
            Type genericTypeDefinition = propertyType.IsGenericType ? propertyType.GetGenericTypeDefinition() : null;
            // True only for Nullable<T>, not for reference types.
            bool isNullable = propertyType.IsGenericType && genericTypeDefinition == typeof(Nullable<>);

            if (isNullable && value == null)
            {
                // if the property type is nullable, we can just set it to null
                property.SetValue(target, null);
                return;
            }

            // For Nullable<T> the enum check uses T. An integral value is converted to the enum,
            // so 2 becomes the enum member with underlying value 2.
            TypeInfo valueType = isNullable ? Nullable.GetUnderlyingType(propertyType.AsType()).GetTypeInfo() : propertyType;
            if (valueType.IsEnum)
            {
                object enumValue = Enum.ToObject(valueType.AsType(), value);
                property.SetValue(target, enumValue);
                return;
            }
            
            // no conversion: just set the property
            property.SetValue(target, value);
        }
    }
}
