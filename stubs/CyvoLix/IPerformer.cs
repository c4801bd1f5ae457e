// Stands in for the designer's SDK (CyvoLix), which is not available: only the members that the
// project calls, each doing its work.
using System;

namespace CyvoLix {
	/// <summary>
	/// A component that the designer creates, lists the methods of and runs actions on.
	/// </summary>
	public interface IPerformer {
		short Version {get;}
		void setDefault();
		int getMethodCount();
		clsMethod getMethod(int index);
		IEvent getEventByID(int eventID);
		void DO(clsAction objAction, object sender, EPSTDEventArgs e);
	}

	public interface Iepid {
		string InstanceName {get;}
	}

	/// <summary>
	/// The properties of a performer, as the property grid shows them.
	/// </summary>
	public interface IProperties {
		int Count {get;}
		bool Changed {get; set;}
		string GetPropertyName(int index);
		clsPropertyDesc GetDescObject(int index);
		void OnPropertyChange(int index, object rawData, ref bool bReload);
		void setProperty(int index, object key, object oValue);
		object getProperty(int index, object key);
	}

	public interface IUIResource {
		IUIText[] GetUITexts();
	}

	public interface IEPUIDesigner {}
}
