using System;
using UnityEngine;
using Logic.Core;
using Logic.PlayerProfile;

namespace Logic.FacadesBase
{
	public class BaseLogicFacade : MonoBehaviour
	{
		protected IGameCore gameCore { get { throw new System.NotImplementedException(); } }
		public IPlayerProfile playerProfile { get { throw new System.NotImplementedException(); } }

		public void DelayedInvoke(Action action)
		{
			throw new System.NotImplementedException();
		}
	}
}
