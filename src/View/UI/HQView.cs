using System;

namespace View.UI
{
	public class HQView
	{
		public Action onStaffClick { get; set; }
		public bool trainersLock { set { throw new System.NotImplementedException(); } }
		public string trainersLockCaption { set { throw new System.NotImplementedException(); } }
	}
}
