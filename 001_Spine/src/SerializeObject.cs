using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Wraps one live object with a SerializeValue per public instance field, in declaration order.
/// Static and [HideInInspector] fields are left out. A struct is held boxed, so its edits only
/// reach the data when the box is written back into the parent's field or array slot.
/// </summary>
public class SerializeObject {

    object mReference;
    SerializeValue mParent;
    SerializeValue[] mValues;

    public SerializeValue[] serializeValues
    {
        get
        {
            return mValues;
        }
    }

    internal object reference
    {
        get
        {
            return mReference;
        }
    }

    public SerializeObject(object pReference) : this(pReference, null)
    {
    }

    /// <summary>
    /// pParent is the field or array value holding this object. A null object has no values.
    /// </summary>
    internal SerializeObject(object pReference, SerializeValue pParent)
    {
        mParent = pParent;
        Set(pReference);
    }

    /// <summary>
    /// Applies UpdateValue to every value, into nested objects and arrays. SerializeToReference
    /// pushes bottom-up and then writes this object into its parent when it is a struct.
    /// </summary>
    public void UpdateValues(eSerializeUpdateType pType)
    {
        Update(pType);
        if (pType == eSerializeUpdateType.SerializeToReference)
        {
            WriteBack();
        }
    }

    internal void Update(eSerializeUpdateType pType)
    {
        foreach (SerializeValue sv in mValues)
        {
            sv.Update(pType);
        }
    }

    /// <summary>
    /// A class is edited in place, so the chain stops at the first one.
    /// </summary>
    internal void WriteBack()
    {
        if (mParent != null && mReference is ValueType)
        {
            mParent.WriteBack();
        }
    }

    /// <summary>
    /// Takes a newly read object. The values are rebuilt only when the object appears or
    /// disappears; otherwise they are read again in place.
    /// </summary>
    internal void Set(object pReference)
    {
        bool rebuild = mReference == null || pReference == null;
        mReference = pReference;
        if (!rebuild)
        {
            Update(eSerializeUpdateType.ReferenceToSerialize);
            return;
        }
        List<SerializeValue> values = new List<SerializeValue>();
        if (pReference != null)
        {
            foreach (FieldInfo fi in pReference.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!fi.IsDefined(typeof(HideInInspector), true))
                {
                    values.Add(new SerializeValue(this, fi));
                }
            }
        }
        mValues = values.ToArray();
    }
}
