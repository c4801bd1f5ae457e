/*
 * Holds an enumValueSearchType as a property value, validated against PropValueSearchTypeDesc's
 * three-entry table. The constructors and deserialization coerce an unknown value to Both, and
 * setProperty refuses it. The value is serialized as an integer under key "d".
 */
using System;
using System.Runtime.Serialization;
using CyvoLix;

namespace CyvoLix {
	[Serializable()]
	public class PropValueSearchType : clsProperty,ISerializable,ICloneable {
		public static enumValueSearchType ToValueSearchType(object p) {
			if(PropValueSearchTypeDesc.IsValidValue(p))
				return (enumValueSearchType)p;
			else
				return enumValueSearchType.Both;
		}

		public PropValueSearchType() {
			oValue = enumValueSearchType.Both;
		}

		public PropValueSearchType(object p) {
			oValue = ToValueSearchType(p);
		}

		object ICloneable.Clone() {return base.Clone2();}

		public override void GetObjectData(SerializationInfo info,StreamingContext context)	{
			// Coercing first means a stored value outside the table is written out as Both.
			int x = (int)ToValueSearchType(oValue);
			info.AddValue("d",x);
		}
		protected PropValueSearchType(SerializationInfo info,StreamingContext context) {
			int x = info.GetInt32("d");
			oValue = ToValueSearchType(x);
		}

		public override bool setProperty(object oVal) {
			// An invalid value returns false and leaves oValue as it was.
			if(PropValueSearchTypeDesc.IsValidValue(oVal)) {
				oValue = ToValueSearchType(oVal);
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
			return PropValueSearchTypeDesc.ToString(oValue);
		}
	}
}
