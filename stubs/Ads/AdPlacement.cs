// Stand-in for the video-ad service's placements: content becomes available once requested, and Show
// plays nothing, completes at once and tells the placement's listener.
namespace Ads
{
	public interface IAdListener
	{
		void OnAdCompleted(AdPlacement placement);
	}

	public class AdPlacement
	{
		readonly IAdListener listener;
		bool available;

		public AdPlacement(string id, IAdListener listener)
		{
			Id = id;
			this.listener = listener;
		}

		public string Id { get; private set; }
		public void RequestContent() { available = true; }
		public bool IsContentAvailable() { return available; }

		public void Show()
		{
			if (!available) return;
			available = false;
			UnityEngine.Debug.Log("Ad " + Id + " shown");
			listener.OnAdCompleted(this);
		}
	}
}
