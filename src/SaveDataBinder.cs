/*
 * Restricts deserialization to a fixed set of types: each requested name is resolved with
 * Type.GetType and accepted only if it comes from SaveCharacterData's assembly or is a primitive,
 * enum, string, decimal or DateTime, or is an array or an allowed generic whose element and
 * argument types pass the same test. Any other type, or a name that does not resolve, throws
 * SerializationException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

// Lets the BinaryFormatter read only the game's own save types, with the primitives and collections that they hold, from the files of the data folder.
public sealed class SaveDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !IsAllowed(type))
        {
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
        return type;
    }

    private static bool IsAllowed(Type type)
    {
        if (type.IsArray)
        {
            // Arrays are judged by their element type, recursively; for example,
            // SaveCharacterData[][] is accepted when SaveCharacterData is.
            return IsAllowed(type.GetElementType());
        }
        if (type.Assembly == typeof(SaveCharacterData).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
        {
            return true;
        }
        if (!type.IsGenericType)
        {
            return false;
        }
        Type def = type.GetGenericTypeDefinition();
        // Besides List, Dictionary and KeyValuePair, any generic whose direct base type is
        // EqualityComparer<T> is admitted, the kind of comparer a Dictionary's data can name. Its
        // type arguments are then checked below, so Dictionary<string, List<int>> passes and
        // Dictionary<string, Uri> fails.
        bool knownDef = def == typeof(List<>) || def == typeof(Dictionary<,>) || def == typeof(KeyValuePair<,>)
            || (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(EqualityComparer<>));
        if (!knownDef)
        {
            return false;
        }
        foreach (Type arg in type.GetGenericArguments())
        {
            if (!IsAllowed(arg))
            {
                return false;
            }
        }
        return true;
    }
}
