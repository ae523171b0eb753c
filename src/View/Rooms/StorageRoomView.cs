namespace View.Rooms
{
	public class StorageRoomView
	{
		public void OnStorageUpdated(float capacityRatio)
		{
			throw new System.NotImplementedException();
		}
	}
}
