// Stand-in for the nend ad SDK's Unity components: each ad view prints a line when it is shown or
// hidden.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public abstract class NendAd : MonoBehaviour
	{
		bool isShown;
		bool isPaused;

		public void Show()
		{
			if( isShown ) return;
			isShown = true;
			Console.WriteLine( "[nend] " + GetType().Name + " " + name + " shown" );
		}

		public void Hide()
		{
			if( !isShown ) return;
			isShown = false;
			Console.WriteLine( "[nend] " + GetType().Name + " " + name + " hidden" );
		}

		public void Pause() { isPaused = true; }
		public void Resume() { isPaused = false; }
	}

	public class NendAdBanner : NendAd { }
	public class NendAdIcon : NendAd { }
}
