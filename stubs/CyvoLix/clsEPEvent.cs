// Stands in for the designer's SDK (CyvoLix), which is not available: only the members that the
// project calls, each doing its work.
using System;

namespace CyvoLix {
	public interface IEvent {
		clsEPEvent getBaseEvent();
	}

	/// <summary>
	/// An event of a performer; raising it runs the task assigned to it.
	/// </summary>
	public class clsEPEvent : IEvent {
		private int nEventID;
		private clsTask objTask;

		public clsEPEvent(int id) {
			nEventID = id;
		}
		public clsEPEvent getBaseEvent() {return this;}
		public void setTask(clsTask task) {
			objTask = task;
		}
		public void epHandler(object sender, EPSTDEventArgs e) {
			if (objTask != null)
				clsTask.OnExecuteTask(objTask, sender, e, nEventID, null);
		}
	}

	public class EPSTDEventArgs : EventArgs {
		public int EventID;
		public EPSTDEventArgs(int eventID) {
			EventID = eventID;
		}
	}

	/// <summary>
	/// An event of a performer on a page.
	/// </summary>
	public class clsEventID {
		public int EventID;
		public clsPerformer EventOwner;
	}

	public class clsPerformer {
		public int ControlID;
		public int PageID;
	}
}
