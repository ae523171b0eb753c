/*
 * Plain state of one juice quest; QuestsManager stores these under integer keys.
 */
namespace Logic.Quests.Juicer
{
	public class JuiceQuestLogic
	{
		public bool completed { get; set; }
		public bool isNew { get; set; }
		public bool readyToComplete { get; set; }
		public int exerciseId { get; set; }
		public int exerciseCompleteId { get; set; }
	}
}
