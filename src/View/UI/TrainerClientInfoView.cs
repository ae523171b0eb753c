/*
 * Shows one trainer client slot. The state setter activates one of four panels and fetches the
 * task icons. The goal and done setters then switch on the first N of those icons. Set state
 * before iterationsGoal or iterationsDone, because those setters read the arrays that SetState
 * fills.
 */
using UnityEngine;
using View.UI.Base;

namespace View.UI
{
    [RequireComponent(typeof(UIGenericView))]
    public class TrainerClientInfoView : UIGenericMonoBehaviour
    {
        GameObject[] tasks;
        GameObject[] tasksDone;

        public Logic.Trainers.TrainerClientType state
        {
            set
            {
                SetState(value);
            }
        }

        public int lvlUnlock
        {
            set
            {
                SetLvlUnlock(value);
            }
        }

        public int iterationsGoal
        {
            set
            {
                EnableGameObjects(value, tasks);
            }
        }

        public int iterationsDone
        {
            set
            {
                EnableGameObjects(value, tasksDone);
            }
        }

        void SetState(Logic.Trainers.TrainerClientType infoType)
        {
            genericView.SetActive("locked", infoType == Logic.Trainers.TrainerClientType.Locked);
            genericView.SetActive("empty", infoType == Logic.Trainers.TrainerClientType.Empty);
            genericView.SetActive("inProgress", infoType == Logic.Trainers.TrainerClientType.InProgress);
            genericView.SetActive("done", infoType == Logic.Trainers.TrainerClientType.Done);
            // Both arrays are fetched again each time the state is set, and they hold nothing
            // before the first state is set.
            tasks = genericView.GetGameObjects("task", 3);
            tasksDone = genericView.GetGameObjects("taskDone", 3);
        }

        void SetLvlUnlock(int value)
        {
            genericView.SetText("lvlUnlock", Data.Loc.Get("idLvl") + " " + value.ToString());
        }

        void EnableGameObjects(int value, GameObject[] arr)
        {
            // Enables the first value objects and disables the rest. For example, value 2 on three
            // objects leaves indices 0 and 1 on. Zero or less hides them all, and a value past the
            // length shows them all.
            for (int i = 0; i < arr.Length; i++)
                arr[i].SetActive(i < value);
        }
    }
}
