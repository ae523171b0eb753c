/*
 * Trainer detail panel. Its setters write name, level, experience and bonus fields into the
 * generic view, and a rename mode lets the player edit the name. Clicking rename turns input mode
 * on, which shows a blinking cursor after the name and opens the input helper. Each typed result
 * rewrites the name and moves the cursor. A null result ends input mode, which closes the helper
 * and calls OnNameEditFinishCallback. Hiding the panel also ends any open edit.
 */
using System;
using UnityEngine;
using View.Actors;
using UnityEngine.UI;
using View.UI.Base;
using Data.Person.Info;

namespace View.UI
{
    [RequireComponent(typeof(UIGenericView))]
    public class TrainerInfoView : UIBaseView
    {
        protected CharacterPortrait portraitObject;
        private Transform portraitHolder;

        public CharacterPortrait portrait { set { SetPortrait(value); } }
        public string nameOfPerson { set { genericView.SetText("name", value); } }

        public int level { set { genericView.SetText("level", value.ToString()); } }

        public string expTxt { set { genericView.SetText("expTxt", value); } }

        public float expProgress { set { genericView.SetSliderValue("expProgress", value); } }

        public Action OnNameEditFinishCallback;

        public Action<IPersonTrainerInfo> ShowTrainer;

        public int maxClients { set { genericView.SetText("maxClients", value.ToString()); } }

        public string bestWorkstation { set { genericView.SetText("bestWorkstation", value); } }

        public int coinsBonus { set { genericView.SetText("coinsBonus", value.ToString() + "%"); } }

        public bool inputOn { set { SetInputMode(value); } }

        Text inputSymbol;
        Outline outlineSymbol;
        Color nameColor;
        bool inputMode = false;

        void Awake()
        {
            portraitHolder = genericView.GetTransform("portrait", false);
            BindCloseButton();
            inputSymbol = genericView.GetComponent<Text>("inputSympol");
            genericView.SetActive("inputSympol", false);
            outlineSymbol = genericView.GetComponent<Outline>("inputSympol");
            // The name text's starting color is kept so the blinking cursor can reuse its RGB with
            // a changing alpha.
            nameColor = trainerName.color;
            // Rename clicks only open input mode, so a second click while editing does nothing.
            OnTrainerRenameClick = () =>
            {
                if (!inputMode) SetInputMode(true);
            };
        }

        private void Update()
        {
            if (inputMode)
            {
                // Alpha runs between 0 and 1 as |sin(5t)| over real time, so the cursor blinks
                // even when the time scale is zero. One blink takes about 0.63 seconds.
                float val = Math.Abs((float)Math.Sin(Time.realtimeSinceStartup * 5));
                Color color = new Color(nameColor.r, nameColor.g, nameColor.b, val);
                inputSymbol.color = color;
                color = outlineSymbol.effectColor;
                color.a = val;
                outlineSymbol.effectColor = color;
            }
        }

        /// <summary>
        /// Only one portrait is held at a time. The old one is hidden and dropped before the new
        /// one is shown in the holder, and a null portrait just clears it. With no holder, nothing
        /// changes.
        /// </summary>
        void SetPortrait(CharacterPortrait portrait)
        {
            if (portraitHolder != null)
            {
                if (portraitObject != null)
                {
                    portraitObject.Hide();
                    portraitObject = null;
                }
                if (portrait != null)
                {
                    portrait.Show(portraitHolder);
                    portraitObject = portrait;
                }
            }
        }

        public Sprite nextUnlockSprite { set => genericView.SetSprite("nextUnlockSprite", value); }

        public string nextUnlockText { set => genericView.SetText("nextUnlockText", value); }

        private Action OnTrainerRenameClick { set => genericView.SetButtonCallback("rename", value); }

        public Text trainerName { get => genericView.GetComponent<Text>("name"); }

        public void SetInputMode(bool val)
        {
            inputMode = val;
            inputSymbol.gameObject.SetActive(val);
            if (inputMode)
            {
                // The cursor is placed from the current name width before the input opens.
                OnNameChanged();
                Helpers.InputHelper._instance.ShowInput(trainerName.text, InputCallback, 18);
            }
            else
            {
                OnNameEditFinish();
            }
        }

        void OnNameEditFinish()
        {
            GUIRoot.ResetIsolatedRect();
            Helpers.InputHelper.Close();
            if (OnNameEditFinishCallback != null)
                OnNameEditFinishCallback.Invoke();
            else
                Debug.LogError("OnNameEditFinishCallback == null");
        }

        void OnNameChanged()
        {
            // The cursor sits half the preferred width to the right of the name's pivot. A name
            // 120 units wide puts it 60 units right, which is the text's end when the name is
            // centered.
            float width = LayoutUtility.GetPreferredWidth(trainerName.rectTransform);
            inputSymbol.transform.localPosition = new Vector3(width / 2, 0, 0);
        }

        void InputCallback(string data)
        {
            // A null result ends editing through inputOn, which runs SetInputMode(false) and so
            // fires the finish callback.
            if (data != null)
            {
                nameOfPerson = data;
                OnNameChanged();
            }
            else
            {
                inputOn = false;
            }
        }

        protected override void OnHide()
        {
            if (OnHide_Callback != null) OnHide_Callback();
            if (OnHideHandler != null) OnHideHandler.Invoke();
            // Ending input mode here closes the input helper and fires the finish callback. The
            // check keeps that from happening when no edit was open.
            if (inputMode) SetInputMode(false);
        }
    }
}
