// Stand-in for the Unity engine's player loop: the host (example/ and the tests) loads scenes
// through its scene builder, runs frames for a span of game time and delivers contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		/// <summary>Builds the named scene's objects, as a scene file would.</summary>
		public static Action<string> SceneBuilder;

		/// <summary>Where persistentDataPath and the saves are: the PERSISTENT_DATA_PATH setting, else the user's data folder.</summary>
		public static string DataPath = Environment.GetEnvironmentVariable( "PERSISTENT_DATA_PATH" )
			?? Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "bike100" );

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		internal static event Action resetting;
		internal static bool loading;
		internal static string pendingLevel;
		static long frameCount;
		static double fixedTime;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static IEnumerable<GameObject> Roots { get { return objects.Where( go => go.transform.parent == null ).ToList(); } }

		/// <summary>
		/// Drops the scene's objects but those kept, builds the named scene, then wakes its scripts.
		/// </summary>
		public static void LoadLevel( string name )
		{
			pendingLevel = null;
			foreach( GameObject go in Roots ) {
				if( !go.isKept ) DestroyTree( go );
			}
			loading = true;
			try { SceneBuilder( name ); }
			finally { loading = false; }
			Application.loadedLevelName = name;
			foreach( GameObject go in objects.ToList() ) {
				if( go.activeInHierarchy ) WakeObject( go );
			}
		}

		/// <summary>
		/// Marks a built object tree as a prefab: out of the scene, asleep, ready to be instantiated.
		/// </summary>
		public static GameObject MakePrefab( GameObject go )
		{
			go.isPrefab = true;
			objects.Remove( go );
			foreach( Transform child in go.transform.children ) MakePrefab( child.gameObject );
			return go;
		}

		public static void Run( float seconds )
		{
			int frames = (int)Math.Round( seconds / FrameTime );
			for( int i = 0; i < frames; i++ ) Frame();
		}

		public static void Frame()
		{
			if( pendingLevel != null ) LoadLevel( pendingLevel );
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;

			List<Action> later = nextFrame.ToList();
			nextFrame.Clear();
			foreach( Action a in later ) Guard( a );

			foreach( MonoBehaviour b in Active<MonoBehaviour>() ) {
				if( !b.isStarted && Runs( b ) ) {
					b.isStarted = true;
					Call( b, "Start", null );
				}
			}
			fixedTime += Time.deltaTime;
			while( Time.fixedDeltaTime * 0.999 <= fixedTime ) {
				fixedTime -= Time.fixedDeltaTime;
				foreach( MonoBehaviour b in Active<MonoBehaviour>() ) {
					if( b.isStarted && Runs( b ) ) Call( b, "FixedUpdate", null );
				}
				Physics.Step( Time.fixedDeltaTime );
			}
			foreach( MonoBehaviour b in Active<MonoBehaviour>() ) {
				if( b.isStarted && Runs( b ) ) Call( b, "Update", null );
			}
			foreach( Coroutine c in coroutines.ToList() ) {
				if( c.owner.isDestroyed || !c.owner.gameObject.activeInHierarchy ) { coroutines.Remove( c ); continue; }
				if( c.frame == frameCount ) continue;
				if( c.www != null ) c.www.Wait();
				else if( Time.now < c.resumeAt - 1e-6 ) continue;
				if( !Advance( c ) ) coroutines.Remove( c );
			}
		}

		/// <summary>
		/// Clears everything, kept objects too, as a new start of the program would.
		/// </summary>
		public static void Reset()
		{
			foreach( GameObject go in Roots ) DestroyTree( go );
			coroutines.Clear();
			nextFrame.Clear();
			Physics.ignored.Clear();
			PlayerPrefs.Forget();
			pendingLevel = null;
			Time.now = 0;
			Time.timeScale = 1f;
			resetting?.Invoke();
		}

		/// <summary>
		/// The contact of two objects: trigger messages when either collider is a trigger, else
		/// collision messages, on both, Enter then Stay.
		/// </summary>
		public static void Touch( GameObject a, GameObject b )
		{
			Collider ca = a.collider, cb = b.collider;
			if( ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy ) return;
			if( Physics.GetIgnoreCollision( ca, cb ) ) return;
			bool trigger = ca.isTrigger || cb.isTrigger;
			foreach( string phase in new[] { "Enter", "Stay" } ) {
				foreach( var (self, other) in new[] { ( ca, cb ), ( cb, ca ) } ) {
					if( self.isDestroyed || other.isDestroyed ) continue;
					if( trigger ) Message( self.gameObject, "OnTrigger" + phase, other );
					else Message( self.gameObject, "OnCollision" + phase, new Collision( other ) );
				}
			}
		}

		internal static void Later( Action a ) { nextFrame.Add( a ); }

		/// <summary>The components of type T on the active objects.</summary>
		internal static List<T> Active<T>()
		{
			return objects.Where( go => go.activeInHierarchy ).SelectMany( go => go.components.OfType<T>() ).ToList();
		}

		static bool Runs( MonoBehaviour b ) { return !b.isDestroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Wake( MonoBehaviour b )
		{
			if( b.isAwake ) return;
			b.isAwake = true;
			Call( b, "Awake", null );
		}

		static void WakeObject( GameObject go )
		{
			foreach( MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList() ) {
				if( !b.isDestroyed ) Wake( b );
			}
		}

		internal static void WakeTree( GameObject go )
		{
			if( !go.activeInHierarchy ) return;
			WakeObject( go );
			foreach( Transform child in go.transform.children.ToList() ) WakeTree( child.gameObject );
		}

		internal static void DestroyTree( GameObject go )
		{
			if( go.isDestroyed ) return;
			foreach( Transform child in go.transform.children.ToList() ) DestroyTree( child.gameObject );
			foreach( Component c in go.components.ToList() ) DestroyComponent( c );
			go.isDestroyed = true;
			go.transform.SetParentLocal( null );
			objects.Remove( go );
		}

		internal static void DestroyComponent( Component c )
		{
			if( c is MonoBehaviour b && b.isAwake ) Call( b, "OnDestroy", null );
			c.isDestroyed = true;
			if( !( c is Transform ) ) c.gameObject.components.Remove( c );
		}

		/// <summary>
		/// Calls the named method on every script of the object, disabled ones too.
		/// </summary>
		internal static bool Message( GameObject go, string methodName, object arg )
		{
			bool received = false;
			foreach( MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList() ) {
				if( !b.isDestroyed ) received |= Call( b, methodName, arg );
			}
			return received;
		}

		internal static bool Call( MonoBehaviour b, string methodName, object arg )
		{
			MethodInfo m = Method( b.GetType(), methodName );
			if( m == null ) return false;
			Guard( () => {
				object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
				object result = m.Invoke( b, BindingFlags.DoNotWrapExceptions, null, args, null );
				if( result is IEnumerator routine ) b.StartCoroutine( routine );
			} );
			return true;
		}

		static MethodInfo Method( Type type, string name )
		{
			if( !methods.TryGetValue( ( type, name ), out MethodInfo m ) ) {
				for( Type t = type; m == null && t != typeof( MonoBehaviour ); t = t.BaseType ) {
					m = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
						.FirstOrDefault( x => x.Name == name && x.GetParameters().Length <= 1 );
				}
				methods[ ( type, name ) ] = m;
			}
			return m;
		}

		/// <summary>
		/// A script's exception is printed and the loop goes on, as in the engine.
		/// </summary>
		static void Guard( Action a )
		{
			try { a(); }
			catch( Exception e ) { Debug.LogException( e ); }
		}

		internal static Coroutine StartCoroutine( MonoBehaviour owner, IEnumerator routine )
		{
			var c = new Coroutine { owner = owner, routine = routine, frame = frameCount };
			if( Advance( c ) ) coroutines.Add( c );
			return c;
		}

		static bool Advance( Coroutine c )
		{
			try {
				if( !c.routine.MoveNext() ) return false;
			}
			catch( Exception e ) {
				Debug.LogException( e );
				return false;
			}
			c.www = c.routine.Current as WWW;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
			return true;
		}
	}
}
