// Stand-in for the nend ad SDK's Unity components: each ad view prints a line when it is shown or
// hidden.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public abstract class NendAd : MonoBehaviour
	{
		bool isShown;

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

		// A view that is not shown has nothing to pause or resume here.
		public void Pause() { }
		public void Resume() { }
	}

	public class NendAdBanner : NendAd { }
	public class NendAdIcon : NendAd { }
}
