/*
 * Holds an enumRegistry hive as a property value, validated against PropRegistryDesc's selection
 * table. The constructors coerce an unknown value to HKEY_LOCAL_MACHINE, and setProperty rejects
 * it instead. The value is serialized as an integer under key "d".
 */
using System;
using System.Runtime.Serialization;
using CyvoLix;

namespace TortaVik {
	[Serializable()]
	public class PropRegistry : clsProperty,ISerializable,ICloneable {

		public static enumRegistry ToRegistry(object p) {
			if(PropRegistryDesc.IsValidValue(p))
				return (enumRegistry)p;
			else
				return enumRegistry.HKEY_LOCAL_MACHINE;
		}

		public PropRegistry() {
			oValue = enumRegistry.HKEY_LOCAL_MACHINE;
		}

		public PropRegistry(object p) {
			oValue = ToRegistry(p);
		}

		object ICloneable.Clone() {return base.Clone2();}

		public override void GetObjectData(SerializationInfo info,StreamingContext context)	{
			// Coercing first writes an unrecognised stored value as HKEY_LOCAL_MACHINE.
			int x = (int)ToRegistry(oValue);
			info.AddValue("d",x);
		}
		protected PropRegistry(SerializationInfo info,StreamingContext context) {
			int x = info.GetInt32("d");
			// An integer with no table entry is read back as HKEY_LOCAL_MACHINE.
			oValue = ToRegistry(x);
		}

		public override bool setProperty(object oVal) {
			// An invalid value returns false and keeps the current oValue.
			if(PropRegistryDesc.IsValidValue(oVal)) {
				oValue = ToRegistry(oVal);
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
			return PropRegistryDesc.ToString(oValue);
		}
	}
}
