/*
 * One row of the trainers list, shown in hire, info or locked mode. Awake builds four client slots
 * under the clients holder, creating any slot the generic view does not already have, and routes
 * the info button to actionShowInfo with the row index. The other setters push name, level,
 * experience, price and button state into the generic view. TrainersViewList uses its own
 * transform as the item root and hides the item object at start.
 */
using View.UI.Base;
using System;
using UnityEngine;
using View.Actors;

namespace View.UI
{
    [RequireComponent(typeof(UIGenericView))]
    public class TrainersViewItem : UIBaseViewListItem
    {
        public System.Action<int> actionShowInfo;
        protected CharacterPortrait portraitObject;
        private Transform portraitHolder;
        public GameObject clientSlotPrefab;
        [HideInInspector]
        public TrainerClientInfoView[] clients = new TrainerClientInfoView[4];
        public System.Action actionHire { set => genericView.SetButtonCallback("btnHire", value); }
        public System.Action actionAssign { set => genericView.SetButtonCallback("btnAssign", value); }
        public System.Action actionLevelUp { set => genericView.SetButtonCallback("btnLvlUp", value); }
        public bool canAssign { set => genericView.SetActive("btnAssign", value); }
        public bool levelUpOn { set => genericView.SetActive("btnLvlUp", value); }
        public bool isFull { set => genericView.SetActive("btnFull", value); }

        public enum ViewMode
        {
            Hire, Info, Locked
        }

        public ViewMode mode { set => SetViewMode(value); }

        public string nameOfPerson { set { genericView.SetText("name", value); } }

        public string level { set { genericView.SetText("level", value); } }

        public string expTxt { set { genericView.SetText("expTxt", value); } }

        public float expProgress { set { genericView.SetSliderValue("expProgress", value); } }

        public int levelUnlock { set { genericView.SetText("levelUnlock", value.ToString()); } }

        public Data.Cost hirePrice { set { SetCost(value); } }

        /// <summary>
        /// The hire button, price and price icon are shown or hidden together.
        /// </summary>
        public bool hireBtnOn { set {
                genericView.SetActive("btnHire", value);
                genericView.SetActive("hirePrice", value);
                genericView.SetActive("hirePriceIcon", value);
            }
        }

        public CharacterPortrait portrait
        {
            set { SetPortrait(value); }
        }

        /// <summary>
        /// The base Awake runs first, so base setup is done before the slots are looked up or
        /// created.
        /// </summary>
        void Awake()
        {
            base.Awake();
            Transform clientsHolder = genericView.GetTransform("clientsHolder", false);
            portraitHolder = genericView.GetTransform("portrait", false);
            CreateClientSlots(clientsHolder, clientSlotPrefab, genericView, clients);
            genericView.SetButtonCallback("btnInfo", OnInfoClick);
        }

        void SetCost(Data.Cost cost)
        {
            // The price shows only the numeric value, and the icon comes from the cost's own
            // sprite.
            genericView.SetText("hirePrice", cost.value.ToString());
            genericView.SetSprite("hirePriceIcon", cost.GetSprite());
        }

        void OnInfoClick()
        {
            // With no handler the click is ignored. Otherwise the handler gets idx, this row's
            // index.
            if (actionShowInfo == null)
                return;
            actionShowInfo(idx);
        }

        public static void CreateClientSlots(Transform clientsHolder, GameObject slotPrefab, UIGenericView genericView, TrainerClientInfoView[] clients)
        {
            // Slots use the aliases TrainerClientSlot_0 to TrainerClientSlot_3. A slot the generic
            // view already returns under its alias is reused rather than created again.
            for (int i = 0; i < 4; i++)
            {
                string aliasName = "TrainerClientSlot_" + i.ToString();
                GameObject clientsObj = genericView.GetGameObject(aliasName, true);
                if (clientsObj == null)
                {
                    // A new slot takes the alias as both its object name and its generic view
                    // alias.
                    clientsObj = UIBaseView.InstantiatePrefab(slotPrefab, clientsHolder, aliasName, 1f);
                    clients[i] = clientsObj.GetComponent<TrainerClientInfoView>();
                    clients[i].name = aliasName;
                    clients[i].genericView.alias = clients[i].name;
                }
                else
                    clients[i] = clientsObj.GetComponent<TrainerClientInfoView>();
            }
        }

        void SetViewMode(ViewMode viewMode)
        {
            // Exactly one of the three panels is active for any mode value.
            genericView.SetActive("info", viewMode == ViewMode.Info);
            genericView.SetActive("hire", viewMode == ViewMode.Hire);
            genericView.SetActive("locked", viewMode == ViewMode.Locked);
        }

        void SetPortrait(CharacterPortrait portrait)
        {
            // Only one portrait is held at a time. The old one is hidden before the new one is
            // shown, a null portrait just clears it, and nothing happens without a holder.
            if (portraitHolder != null)
            {
                if (portraitObject != null)
                {
                    portraitObject.Hide();
                    portraitObject = null;
                }
                if(portrait != null)
                {
                    portrait.Show(portraitHolder);
                    portraitObject = portrait;
                }
            }
        }

    }

    public class TrainersViewList : UIViewList<TrainersViewItem>
    {
        private void Awake()
        {
            itemsRoot = transform;
            genericView.SetActive("item", false);
        }

        private void Start()
        {

        }
    }
}
