/*
 * Tutorial popup with a title and body text. Awake caches both text fields and binds the close
 * button, so the setters work only after Awake.
 */
using View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace View.UI
{
    public class TutorialModalMsgView : UIBaseView
    {
        Text txtTitle;
        Text txtContent;

        public string title { set => txtTitle.text = value; }
        public string content { set => txtContent.text = value; }

        void Awake(){
            txtTitle = genericView.GetComponent<Text>("txtTitle");
            txtContent = genericView.GetComponent<Text>("txtContent");
            BindCloseButton();
        }
    }
}
