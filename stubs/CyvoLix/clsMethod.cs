// Stands in for the designer's SDK (CyvoLix), which is not available: only the members that the
// project calls, each doing its work.
using System;
using System.Collections;

namespace CyvoLix {
	/// <summary>
	/// A method that the designer lists for a performer, with the descriptors of its parameters.
	/// </summary>
	public class clsMethod {
		public IPerformer owner;
		public string MethodName;
		public string MethodDesc;
		/// <summary>
		/// The nMethodID of the actions made from this method.
		/// </summary>
		public int nMethodID;
		private clsPropertyDesc[] paramTypes;

		public clsMethod(string name, string desc, ushort id, int paramCount) {
			MethodName = name;
			MethodDesc = desc;
			nMethodID = id;
			paramTypes = new clsPropertyDesc[paramCount];
		}
		public int ParamCount {
			get {return paramTypes.Length;}
		}
		/// <summary>
		/// Only the type is kept: the stand-in has no editor to show the name and description in.
		/// </summary>
		public void DefineParameter(int index, string name, string desc, clsPropertyDesc type) {
			paramTypes[index] = type;
		}
		public clsPropertyDesc getParameterType(int index) {
			return paramTypes[index];
		}
		public void SetDescription(string name, string desc) {
			MethodName = name;
			MethodDesc = desc;
		}
	}

	public class clsMethodSetProp : clsMethod {
		public clsMethodSetProp(string name, string desc, ushort id, int paramCount) : base(name, desc, id, paramCount) {}
	}

	/// <summary>
	/// One action: a method of one performer with its parameter values.
	/// </summary>
	public class clsAction {
		public int nMethodID;
		public clsProperty[] methodParams;
		public IPerformer objPerformer;

		/// <summary>
		/// The parameters start as copies of the method's parameter values.
		/// </summary>
		public clsAction(clsMethod method) {
			nMethodID = method.nMethodID;
			objPerformer = method.owner;
			methodParams = new clsProperty[method.ParamCount];
			for (int i = 0; i < methodParams.Length; i++)
				methodParams[i] = (clsProperty)method.getParameterType(i).objProperty.Clone2();
		}
	}

	/// <summary>
	/// A list of actions run one after the other.
	/// </summary>
	public class clsTask {
		public ArrayList Actions = new ArrayList();

		/// <summary>
		/// Runs each action through its performer's DO; without event arguments, they are made
		/// from eventID.
		/// </summary>
		public static void OnExecuteTask(clsTask task, object sender, EPSTDEventArgs e, int eventID, object data) {
			if (e == null)
				e = new EPSTDEventArgs(eventID);
			foreach (clsAction act in task.Actions)
				act.objPerformer.DO(act, sender, e);
		}
	}

	/// <summary>
	/// Names an action, or a task, that clsAppGlobals.OnLoadEventHandler loads.
	/// </summary>
	public class clsPerformerActions {
		public bool bIsTask;
		public int ActionID;
	}
}
