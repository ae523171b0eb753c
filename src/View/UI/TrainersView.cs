/*
 * Trainers window: binds the close button and exposes the list component found under the items
 * alias for callers to fill.
 */
using View.UI.Base;
using UnityEngine.UI;
using UnityEngine;

namespace View.UI
{
    [RequireComponent(typeof(UIGenericView))]
    public class TrainersView : UIBaseView
    {
        public TrainersViewList list;

        private void Awake()
        {
            BindCloseButton();
            list = genericView.GetComponent<TrainersViewList>("items");
        }
    }
}
