// Stands in for the designer's SDK (CyvoLix), which is not available: only the members that the
// project calls, each doing its work.
using System;

namespace CyvoLix {
	/// <summary>
	/// One entry of a property's choice list.
	/// </summary>
	public struct stPropertySelection {
		public string sName;
		public object Value;
	}

	/// <summary>
	/// Describes the type of a property or a method parameter and holds its value in objProperty.
	/// </summary>
	public class clsPropertyDesc : ICloneable {
		public clsProperty objProperty;
		public bool bReadOnly;
		public bool bRuntimeReadOnly;
		public int nAttributes;

		public clsPropertyDesc() {
			clsInit();
		}
		/// <summary>
		/// The sample becomes the starting value.
		/// </summary>
		public clsPropertyDesc(int idx, bool common, object sample) {
			clsInit();
			objProperty.setProperty(sample);
		}
		/// <summary>
		/// Creates the property object; a descriptor of its own type makes its own.
		/// </summary>
		protected virtual void clsInit() {
			objProperty = new clsProperty();
		}
		public virtual int SelectIndex() {return -1;}
		public virtual stPropertySelection[] GetSelectionList() {return null;}
		public virtual bool allowInPlaceEditing() {return true;}
		public virtual string ToDispString() {return objProperty.ToDispString();}
		/// <summary>
		/// Copies the descriptor together with its value.
		/// </summary>
		public object Clone2() {
			clsPropertyDesc d = (clsPropertyDesc)MemberwiseClone();
			d.objProperty = (clsProperty)objProperty.Clone2();
			return d;
		}
		object ICloneable.Clone() {return Clone2();}
		/// <summary>
		/// The stand-in has no property editor that needs the owner, so there is nothing to keep.
		/// </summary>
		public void SetOwner(object owner) {}
	}

	public class clsPropBoolDesc : clsPropertyDesc {
		public clsPropBoolDesc(int idx, bool common, object sample) : base(idx, common, sample) {}
	}

	/// <summary>
	/// A method parameter naming an event; its value is a clsEventID.
	/// </summary>
	public class clsPropEventDesc : clsPropertyDesc {
		public bool bWritableEvent;
		public clsPropEventDesc(int idx, bool common, object sample) : base(idx, common, sample) {}
	}

	/// <summary>
	/// A method parameter naming an action or a task; its value is a clsPerformerActions.
	/// </summary>
	public class clsPropActionsDesc : clsPropertyDesc {
		public clsPropActionsDesc() {}
		public clsPropActionsDesc(int idx, bool common, object sample) : base(idx, common, sample) {}
	}

	/// <summary>
	/// A method parameter naming a performer's property.
	/// </summary>
	public class clsPropPerformerPropDesc : clsPropertyDesc {
		public bool bRestrictToOwner;
		protected override void clsInit() {
			objProperty = new clsPropPerformerProp();
		}
	}

	/// <summary>
	/// Holds a clsPerformerProp.
	/// </summary>
	public class clsPropPerformerProp : clsProperty {}

	/// <summary>
	/// Which property of the performer, and which key of it, an action sets.
	/// </summary>
	public class clsPerformerProp {
		public int PropertyID;
		public object AdditionalID;
	}
}
