using System;

namespace View.UI
{
	public class MakeJuiceView
	{
		public Func<string> storageInfoGetter { get; set; }
		public Func<float> storageCapacityGetter { get; set; }
	}
}
