/*
 * Rebuilds a property bag from XML. Each element read becomes a named entry, and its text is
 * converted to a .NET value according to its vt attribute. The values live in a hashtable that
 * both IPropertyBag methods share. The constructor drives Write, which parses the type code, calls
 * ToType and stores the result through the explicit interface; the public Read goes back through
 * the interface to fetch a value by name.
 */
using Microsoft.VisualStudio.Shell;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Microsoft.VisualStudio.Shell.Interop;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class InternalPropBag : Microsoft.BizTalk.Component.Interop.IPropertyBag
    {
        #region Fields...
        /// <summary>
        /// Keyed by property name; writing a repeated name overwrites the earlier value.
        /// </summary>
        private Hashtable _values = new Hashtable();
        #endregion Fields...

        #region Constructors...
        public InternalPropBag(XmlReader reader)
        {
            // Read Property Bag
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string name = reader.LocalName;
                    // If the element has no vt attribute this is null, and Enum.Parse in Write
                    // then throws.
                    string typeCode = reader.GetAttribute("vt");
                    // Moves the reader past the text it returns, so the loop continues after this
                    // element's content.
                    string value = reader.ReadString();
                    this.Write(name, typeCode, value);
                }
            }
        }
        #endregion Constructors...




        #region Class Methods...
        /// <summary>
        /// Returns null for a name that was never written, because the hashtable indexer yields
        /// null for a missing key.
        /// </summary>
        public object Read(string propname)
        {
            object value = null;
            ((Microsoft.BizTalk.Component.Interop.IPropertyBag)this).Read(propname, out value, 1);
            return value;
        }

        private void Write(string name, string typeCode, string value)
        {
            // Accepts either a member name such as VT_I4 or its number, so vt="3" also gives
            // VT_I4, and the text is then parsed by XmlConvert.ToInt32.
            VarEnum type = (VarEnum)Enum.Parse(typeof(VarEnum), typeCode);
            object objValue = this.ToType(type, value);
            ((Microsoft.BizTalk.Component.Interop.IPropertyBag)this).Write(name, ref objValue);
        }

        private object ToType(VarEnum type, string value)
        {
            switch (type)
            {
                case VarEnum.VT_BOOL:
                    return XmlConvert.ToBoolean(value);
                case VarEnum.VT_DATE:
                    return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified);
                case VarEnum.VT_DECIMAL:
                    return XmlConvert.ToDecimal(value);
                // Stores null, so Read cannot tell this entry apart from an absent one.
                case VarEnum.VT_EMPTY:
                    return null;
                case VarEnum.VT_I1:
                    return XmlConvert.ToSByte(value);
                case VarEnum.VT_I2:
                    return XmlConvert.ToInt16(value);
                case VarEnum.VT_I4:
                case VarEnum.VT_INT:
                    return XmlConvert.ToInt32(value);
                case VarEnum.VT_I8:
                    return XmlConvert.ToInt64(value);
                case VarEnum.VT_R4:
                    return XmlConvert.ToSingle(value);
                case VarEnum.VT_R8:
                    return XmlConvert.ToDouble(value);
                case VarEnum.VT_UI1:
                    return XmlConvert.ToByte(value);
                case VarEnum.VT_UI2:
                    return XmlConvert.ToUInt16(value);
                case VarEnum.VT_UI4:
                case VarEnum.VT_UINT:
                    return XmlConvert.ToUInt32(value);
                case VarEnum.VT_UI8:
                    return XmlConvert.ToUInt64(value);
                case VarEnum.VT_LPSTR:
                case VarEnum.VT_LPWSTR:
                case VarEnum.VT_BSTR:
                // String types and any other VarEnum member keep the raw text unconverted.
                default:
                    return value;
            }
        }
        #endregion Class Methods...


        #region Interface Implementations...
        /// <summary>
        /// The errorLog argument is ignored.
        /// </summary>
        void Microsoft.BizTalk.Component.Interop.IPropertyBag.Read(string propName, out object ptrVar, int errorLog)
        {
            ptrVar = this._values[propName];
        }

        void Microsoft.BizTalk.Component.Interop.IPropertyBag.Write(string propName, ref object ptrVar)
        {
            this._values[propName] = ptrVar;
        }
        #endregion Interface Implementations...
    }
}
