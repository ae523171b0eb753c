using UnityEngine;

namespace Presentation.Facades
{
	public class PresentationPlayerProfileBase : MonoBehaviour
	{
	}
}
