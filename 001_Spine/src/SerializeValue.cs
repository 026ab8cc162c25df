using System;
using System.Reflection;

/// <summary>
/// One public field of one live object, held as an editable copy. Viewers edit the copy, and
/// UpdateValue moves it between the copy and the field.
/// </summary>
public class SerializeValue {

    SerializeObject mOwner;
    FieldInfo mField;

    public string fieldName { get; private set; }
    public eSerializeDatatype type { get; private set; }
    /// <summary>
    /// The field's declared type: the enum type of an enum field, the array type of an array.
    /// </summary>
    public Type systemType { get; private set; }

    /// <summary>
    /// Enum fields are kept in intValue as their numeric value.
    /// </summary>
    public int intValue { get; set; }
    public float floatValue { get; set; }
    public bool boolValue { get; set; }
    public string stringValue { get; set; }
    public SerializeObject objectValue { get; private set; }
    public SerializeArray arrayValue { get; private set; }

    internal FieldInfo fieldInfo
    {
        get
        {
            return mField;
        }
    }

    /// <summary>
    /// The root value: pObject itself, labelled with its type name. It belongs to no field, so it
    /// is pushed and re-read through objectValue.UpdateValues.
    /// </summary>
    public SerializeValue(object pObject)
    {
        fieldName = pObject.GetType().Name;
        type = eSerializeDatatype.OBJECT;
        systemType = pObject.GetType();
        objectValue = new SerializeObject(pObject);
    }

    internal SerializeValue(SerializeObject pOwner, FieldInfo pField)
    {
        mOwner = pOwner;
        mField = pField;
        fieldName = pField.Name;
        systemType = pField.FieldType;
        type = GetDatatype(systemType);
        Read();
    }

    /// <summary>
    /// SerializeToReference writes the copy into the owner's field, and when the owner is a boxed
    /// struct, writes the owner on up into its own parent until a class is reached.
    /// ReferenceToSerialize reads the field again.
    /// </summary>
    public void UpdateValue(eSerializeUpdateType pType)
    {
        Update(pType);
        if (pType == eSerializeUpdateType.SerializeToReference)
        {
            mOwner.WriteBack();
        }
    }

    internal void Update(eSerializeUpdateType pType)
    {
        if (pType == eSerializeUpdateType.ReferenceToSerialize)
        {
            Read();
            return;
        }
        // Children are pushed first, so a struct copy carries their edits when it is written.
        if (type == eSerializeDatatype.OBJECT)
        {
            objectValue.Update(pType);
        }
        else if (type == eSerializeDatatype.OBJECT_ARRAY)
        {
            foreach (SerializeObject so in arrayValue.objectValues)
            {
                so.Update(pType);
            }
        }
        Write();
    }

    /// <summary>
    /// Writes this value, then lets the owner pass itself on to its parent.
    /// </summary>
    internal void WriteBack()
    {
        Write();
        mOwner.WriteBack();
    }

    private void Write()
    {
        object value;
        switch (type)
        {
            case eSerializeDatatype.INT:
                value = systemType.IsEnum ? Enum.ToObject(systemType, intValue) : intValue;
                break;
            case eSerializeDatatype.FLOAT:
                value = floatValue;
                break;
            case eSerializeDatatype.STRING:
                value = stringValue;
                break;
            case eSerializeDatatype.BOOLEAN:
                value = boolValue;
                break;
            case eSerializeDatatype.OBJECT:
                value = objectValue.reference;
                break;
            case eSerializeDatatype.DELEGATE:
            case eSerializeDatatype.DELEGATE_ARRAY:
            case eSerializeDatatype.UNKNOWN:
                return;
            default:
                // A fresh array of the field's element type is built from the copy.
                value = arrayValue.ToArray();
                break;
        }
        mField.SetValue(mOwner.reference, value);
    }

    private void Read()
    {
        object value = mField.GetValue(mOwner.reference);
        switch (type)
        {
            case eSerializeDatatype.INT:
                intValue = Convert.ToInt32(value);
                break;
            case eSerializeDatatype.FLOAT:
                floatValue = (float)value;
                break;
            case eSerializeDatatype.STRING:
                // Viewers read Length without checks, so a null string is copied as an empty one.
                stringValue = value == null ? string.Empty : (string)value;
                break;
            case eSerializeDatatype.BOOLEAN:
                boolValue = (bool)value;
                break;
            case eSerializeDatatype.OBJECT:
                // An existing copy is refreshed in place so viewers built on it stay attached.
                if (objectValue == null)
                {
                    objectValue = new SerializeObject(value, this);
                }
                else
                {
                    objectValue.Set(value);
                }
                break;
            case eSerializeDatatype.DELEGATE:
            case eSerializeDatatype.DELEGATE_ARRAY:
            case eSerializeDatatype.UNKNOWN:
                break;
            default:
                if (arrayValue == null)
                {
                    arrayValue = new SerializeArray(this);
                }
                arrayValue.Set((Array)value);
                break;
        }
    }

    /// <summary>
    /// Enums count as INT (there is no scalar enum kind); the Inspector tells them apart by
    /// systemType.IsEnum. Any other class or struct is an OBJECT, other primitives are UNKNOWN.
    /// </summary>
    private static eSerializeDatatype GetDatatype(Type pType)
    {
        if (pType == typeof(int) || pType.IsEnum)
        {
            return eSerializeDatatype.INT;
        }
        if (pType == typeof(float))
        {
            return eSerializeDatatype.FLOAT;
        }
        if (pType == typeof(string))
        {
            return eSerializeDatatype.STRING;
        }
        if (pType == typeof(bool))
        {
            return eSerializeDatatype.BOOLEAN;
        }
        if (typeof(Delegate).IsAssignableFrom(pType))
        {
            return eSerializeDatatype.DELEGATE;
        }
        if (pType.IsArray)
        {
            if (pType.GetElementType().IsEnum)
            {
                return eSerializeDatatype.ENUM_ARRAY;
            }
            switch (GetDatatype(pType.GetElementType()))
            {
                case eSerializeDatatype.INT:
                    return eSerializeDatatype.INT_ARRAY;
                case eSerializeDatatype.FLOAT:
                    return eSerializeDatatype.FLOAT_ARRAY;
                case eSerializeDatatype.STRING:
                    return eSerializeDatatype.STRING_ARRAY;
                case eSerializeDatatype.BOOLEAN:
                    return eSerializeDatatype.BOOLEAN_ARRAY;
                case eSerializeDatatype.OBJECT:
                    return eSerializeDatatype.OBJECT_ARRAY;
                case eSerializeDatatype.DELEGATE:
                    return eSerializeDatatype.DELEGATE_ARRAY;
            }
            return eSerializeDatatype.UNKNOWN;
        }
        if (pType.IsPrimitive)
        {
            return eSerializeDatatype.UNKNOWN;
        }
        return eSerializeDatatype.OBJECT;
    }
}
