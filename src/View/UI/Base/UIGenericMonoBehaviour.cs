/*
 * Gives UI behaviours lazy access to the UIGenericView on their object, adding one the first time
 * it is needed if none is there.
 */
using UnityEngine;

namespace View.UI.Base
{
	public class UIGenericMonoBehaviour : MonoBehaviour
	{
		UIGenericView view;

		public UIGenericView genericView
		{
			get
			{
				if (view == null)
					view = GetComponent<UIGenericView>() ?? gameObject.AddComponent<UIGenericView>();
				return view;
			}
		}
	}
}
