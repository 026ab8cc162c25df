using System;

/// <summary>
/// The editable copy of an array field. Only the array matching the value's kind is filled:
/// intValues for INT_ARRAY and ENUM_ARRAY, floatValues, stringValues, boolValues or objectValues.
/// </summary>
public class SerializeArray {

    public int[] intValues;
    public float[] floatValues;
    public string[] stringValues;
    public bool[] boolValues;
    public SerializeObject[] objectValues;

    SerializeValue mValue;

    internal SerializeArray(SerializeValue pValue)
    {
        mValue = pValue;
    }

    /// <summary>
    /// Keeps the leading elements. New strings are empty and new objects are fresh instances of
    /// the element type.
    /// </summary>
    public void Resize(int pLength)
    {
        int l;
        switch (mValue.type)
        {
            case eSerializeDatatype.INT_ARRAY:
            case eSerializeDatatype.ENUM_ARRAY:
                Array.Resize<int>(ref intValues, pLength);
                break;
            case eSerializeDatatype.FLOAT_ARRAY:
                Array.Resize<float>(ref floatValues, pLength);
                break;
            case eSerializeDatatype.BOOLEAN_ARRAY:
                Array.Resize<bool>(ref boolValues, pLength);
                break;
            case eSerializeDatatype.STRING_ARRAY:
                l = stringValues.Length;
                Array.Resize<string>(ref stringValues, pLength);
                for (int i = l; i < pLength; i++)
                {
                    stringValues[i] = string.Empty;
                }
                break;
            case eSerializeDatatype.OBJECT_ARRAY:
                l = objectValues.Length;
                Array.Resize<SerializeObject>(ref objectValues, pLength);
                for (int i = l; i < pLength; i++)
                {
                    objectValues[i] = new SerializeObject(Activator.CreateInstance(mValue.systemType.GetElementType()), mValue);
                }
                break;
        }
    }

    /// <summary>
    /// Copies a live array. A null array becomes an empty one. Object elements already copied are
    /// read again in place, so viewers built on them stay attached.
    /// </summary>
    internal void Set(Array pArray)
    {
        int l = pArray == null ? 0 : pArray.Length;
        intValues = new int[l];
        floatValues = new float[l];
        stringValues = new string[l];
        boolValues = new bool[l];
        SerializeObject[] objects = new SerializeObject[l];
        for (int i = 0; i < l; i++)
        {
            object value = pArray.GetValue(i);
            switch (mValue.type)
            {
                case eSerializeDatatype.INT_ARRAY:
                case eSerializeDatatype.ENUM_ARRAY:
                    intValues[i] = Convert.ToInt32(value);
                    break;
                case eSerializeDatatype.FLOAT_ARRAY:
                    floatValues[i] = (float)value;
                    break;
                case eSerializeDatatype.STRING_ARRAY:
                    stringValues[i] = value == null ? string.Empty : (string)value;
                    break;
                case eSerializeDatatype.BOOLEAN_ARRAY:
                    boolValues[i] = (bool)value;
                    break;
                case eSerializeDatatype.OBJECT_ARRAY:
                    if (objectValues != null && i < objectValues.Length)
                    {
                        objects[i] = objectValues[i];
                        objects[i].Set(value);
                    }
                    else
                    {
                        objects[i] = new SerializeObject(value, mValue);
                    }
                    break;
            }
        }
        objectValues = objects;
    }

    /// <summary>
    /// Builds a fresh array of the field's element type from the copy.
    /// </summary>
    internal Array ToArray()
    {
        Array values;
        switch (mValue.type)
        {
            case eSerializeDatatype.INT_ARRAY:
            case eSerializeDatatype.ENUM_ARRAY:
                values = intValues;
                break;
            case eSerializeDatatype.FLOAT_ARRAY:
                values = floatValues;
                break;
            case eSerializeDatatype.STRING_ARRAY:
                values = stringValues;
                break;
            case eSerializeDatatype.BOOLEAN_ARRAY:
                values = boolValues;
                break;
            default:
                values = objectValues;
                break;
        }
        Array array = Array.CreateInstance(mValue.systemType.GetElementType(), values.Length);
        if (mValue.type == eSerializeDatatype.OBJECT_ARRAY)
        {
            for (int i = 0; i < objectValues.Length; i++)
            {
                array.SetValue(objectValues[i].reference, i);
            }
        }
        else
        {
            // Array.Copy also copies ints into an int-based enum array.
            Array.Copy(values, array, values.Length);
        }
        return array;
    }
}
