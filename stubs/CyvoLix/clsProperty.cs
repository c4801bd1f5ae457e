// Stands in for the designer's SDK (CyvoLix), which is not available: only the members that the
// project calls, each doing its work.
using System;
using System.Runtime.Serialization;

namespace CyvoLix {
	/// <summary>
	/// Holds one value of a performer's property.
	/// </summary>
	[Serializable()]
	public class clsProperty : ISerializable, ICloneable {
		protected object oValue;

		public clsProperty() {}

		protected clsProperty(SerializationInfo info, StreamingContext context) {
			oValue = info.GetValue("v", typeof(object));
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("v", oValue);
		}

		/// <summary>
		/// Takes the value and tells whether it differs from the one held before.
		/// </summary>
		public virtual bool setProperty(object v) {
			bool bChanged = !Equals(oValue, v);
			oValue = v;
			return bChanged;
		}
		/// <summary>
		/// A single-valued property ignores the key.
		/// </summary>
		public bool setProperty(object key, object v) {return setProperty(v);}
		public virtual object getCoreValue() {return oValue;}
		public virtual object getCoreValue(object key) {return getCoreValue();}
		public virtual object getValue() {return oValue;}
		public virtual string ToDispString() {return ToString(oValue);}
		public bool IsMultipleValued() {return false;}
		public object Clone2() {return MemberwiseClone();}
		object ICloneable.Clone() {return Clone2();}

		/// <summary>
		/// Null gives "".
		/// </summary>
		public static string ToString(object v) {
			return v == null ? "" : v.ToString();
		}
		/// <summary>
		/// Null and anything that is neither a bool, "True"/"False" nor a number give false.
		/// </summary>
		public static bool ToBool(object v) {
			try {
				return Convert.ToBoolean(v);
			} catch {
				return ToInt(v) != 0;
			}
		}
		/// <summary>
		/// Null and anything that is not a number give 0.
		/// </summary>
		public static int ToInt(object v) {
			try {
				return Convert.ToInt32(v);
			} catch {
				return 0;
			}
		}
		/// <summary>
		/// The stand-in's properties never call back to their owner, so there is nothing to keep.
		/// </summary>
		public static void AssignOwner(object owner) {}
	}
}
