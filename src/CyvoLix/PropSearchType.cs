/*
 * Wraps an enumSearchType as a property value, checking every incoming value against
 * PropSearchTypeDesc's selection table. The constructors substitute FullMatch for any unknown
 * value, while setProperty refuses it instead. Serialization stores the value as an integer under
 * key "d" and reads it back through the same coercion.
 */
using System;
using System.Runtime.Serialization;
using CyvoLix;

namespace CyvoLix {
	[Serializable()]
	public class PropSearchType : clsProperty,ISerializable,ICloneable {
		public static enumSearchType ToSearchType(object p) {
			if(PropSearchTypeDesc.IsValidValue(p))
				return (enumSearchType)p;
			else
				return enumSearchType.FullMatch;
		}

		public PropSearchType() {
			oValue = enumSearchType.FullMatch;
		}

		public PropSearchType(object p) {
			oValue = ToSearchType(p);
		}

		object ICloneable.Clone() {return base.Clone2();}

		public override void GetObjectData(SerializationInfo info,StreamingContext context)	{
			// Coercing first means a stored value outside the table is written out as FullMatch.
			int x = (int)ToSearchType(oValue);
			info.AddValue("d",x);
		}
		protected PropSearchType(SerializationInfo info,StreamingContext context) {
			int x = info.GetInt32("d");
			oValue = ToSearchType(x);
		}

		public override bool setProperty(object oVal) {
			// An invalid value returns false and leaves oValue untouched.
			if(PropSearchTypeDesc.IsValidValue(oVal)) {
				oValue = ToSearchType(oVal);
				return true;
			}
			return false;
		}
		public override object getCoreValue() {
			return oValue;
		}
		public override string ToString() {
			return ToDispString();
		}
		public override string ToDispString() {
			return PropSearchTypeDesc.ToString(oValue);
		}
	}
}
