// Stand-in for the Unity engine (UnityEngine): the object tree, components and messages that the
// game's scripts call, working plainly. Engine.cs holds the player loop that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool isDestroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as the engine reports it.
		public static bool operator ==( Object a, Object b )
		{
			bool aNull = ReferenceEquals( a, null ) || a.isDestroyed;
			bool bNull = ReferenceEquals( b, null ) || b.isDestroyed;
			if( aNull || bNull ) return aNull && bNull;
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public static implicit operator bool( Object o ) { return o != null; }
		/// <summary>
		/// Equals is plain reference identity here. Unity's Equals compares as == does, so in Unity
		/// a destroyed object also equals null.
		/// </summary>
		public override bool Equals( object o ) { return ReferenceEquals( this, o ); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode( this ); }
		/// <summary>
		/// Uses the short type name. Unity prints the full name, such as UnityEngine.GameObject.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy( Object obj )
		{
			if( obj is GameObject go ) Engine.DestroyTree( go );
			else if( obj is Component c && !c.isDestroyed ) Engine.DestroyComponent( c );
		}

		public static void DontDestroyOnLoad( Object obj )
		{
			GameObject go = obj as GameObject ?? ( obj as Component )?.gameObject;
			go.transform.root.gameObject.isKept = true;
		}

		public static Object FindObjectOfType( Type type )
		{
			foreach( GameObject go in Engine.objects.ToList() ) {
				if( !go.activeInHierarchy ) continue;
				foreach( Component c in go.components ) {
					if( type.IsInstanceOfType( c ) ) return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Clones a GameObject tree with its components; references inside the tree point to the
		/// clones. The clone is a root named "...(Clone)" and its scripts are woken.
		/// </summary>
		public static Object Instantiate( Object original )
		{
			GameObject source = original as GameObject ?? ( (Component)original ).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree( source, null, map );
			clone.name = source.name + "(Clone)";
			foreach( var pair in map ) {
				if( pair.Key is Component from && !( from is Transform ) ) CopyFields( from, pair.Value, map );
			}
			if( !Engine.loading ) Engine.WakeTree( clone );
			return map[ original ];
		}

		static GameObject CloneTree( GameObject source, Transform parent, Dictionary<Object, Object> map )
		{
			var go = new GameObject( source.name );
			map[ source ] = go;
			map[ source.transform ] = go.transform;
			go.tag = source.tag;
			go.SetActiveSilently( source.activeSelf );
			go.transform.SetParentLocal( parent );
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach( Component c in source.components ) {
				if( c is Transform ) continue;
				var copy = (Component)Activator.CreateInstance( c.GetType() );
				go.Attach( copy, false );
				map[ c ] = copy;
			}
			foreach( Transform child in source.transform.children.ToList() ) CloneTree( child.gameObject, go.transform, map );
			return go;
		}

		static bool IsEngineBase( Type t )
		{
			return t == typeof( object ) || t == typeof( Object ) || t == typeof( Component ) || t == typeof( Behaviour ) || t == typeof( MonoBehaviour );
		}

		/// <summary>
		/// Copies every instance field, including private ones, and copies delegates by reference.
		/// Unity's clone copies only serialized fields and leaves the others as a new instance has
		/// them.
		/// </summary>
		static void CopyFields( object from, object to, Dictionary<Object, Object> map )
		{
			if( from is Behaviour b ) ( (Behaviour)to ).enabled = b.enabled;
			for( Type t = from.GetType(); !IsEngineBase( t ); t = t.BaseType ) {
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					f.SetValue( to, CloneValue( f.GetValue( from ), map ) );
				}
			}
		}

		// Objects inside the cloned tree map to their clones; lists and plain classes of the game or
		// the stand-ins are copied by value, as the engine's serializer does.
		static object CloneValue( object v, Dictionary<Object, Object> map )
		{
			if( v == null || v is string || v is Delegate || v.GetType().IsValueType ) return v;
			if( v is Object o ) return map.TryGetValue( o, out Object c ) ? c : o;
			if( v is Array a ) {
				var na = (Array)a.Clone();
				for( int i = 0; i < a.Length; i++ ) na.SetValue( CloneValue( a.GetValue( i ), map ), i );
				return na;
			}
			Type t = v.GetType();
			if( v is IList list && t.IsGenericType ) {
				var nl = (IList)Activator.CreateInstance( t );
				foreach( object e in list ) nl.Add( CloneValue( e, map ) );
				return nl;
			}
			if( t.Assembly == typeof( object ).Assembly ) return v;
			object copy = RuntimeHelpers.GetUninitializedObject( t );
			CopyFields( v, copy, map );
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isKept;
		internal bool isPrefab;
		bool active = true;
		readonly Transform ownTransform;

		/// <summary>
		/// Any string is accepted as a tag here. Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject( string name )
		{
			this.name = name;
			ownTransform = new Transform();
			Attach( ownTransform, false );
			Engine.objects.Add( this );
		}

		public Transform transform { get { return ownTransform; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive( bool value )
		{
			active = value;
			if( value && !Engine.loading && !isPrefab ) Engine.WakeTree( this );
		}

		internal void SetActiveSilently( bool value ) { active = value; }

		internal void Attach( Component c, bool wake )
		{
			c.owner = this;
			components.Add( c );
			if( wake && c is MonoBehaviour mb && !Engine.loading && !isPrefab && activeInHierarchy ) Engine.Wake( mb );
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach( c, true );
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>()
		{
			if( !activeInHierarchy ) return default( T );
			T found = GetComponent<T>();
			if( found != null ) return found;
			foreach( Transform child in transform.children.ToList() ) {
				found = child.gameObject.GetComponentInChildren<T>();
				if( found != null ) return found;
			}
			return default( T );
		}

		public void SendMessage( string methodName, object value = null )
		{
			if( !activeInHierarchy ) return;
			if( !Engine.Message( this, methodName, value ) ) {
				Debug.LogError( "SendMessage " + methodName + " has no receiver!" );
			}
		}

		public static GameObject Find( string name )
		{
			// Compares whole names only. Unity also reads a name containing '/' as a path through
			// the hierarchy.
			return Engine.objects.FirstOrDefault( go => go.name == name && go.activeInHierarchy );
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public void SendMessage( string methodName, object value = null ) { owner.SendMessage( methodName, value ); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: switching it runs no OnEnable or OnDisable, which Unity's enabled
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool isAwake;
		internal bool isStarted;

		public Coroutine StartCoroutine( IEnumerator routine ) { return Engine.StartCoroutine( this, routine ); }
		public static void print( object message ) { Debug.Log( message ); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal WWW www;
		internal long frame;
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Setting the parent keeps the world position and rotation, as the engine does.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			// Only world position and rotation are kept here. Unity's parent setter also keeps
			// world scale as closely as it can.
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal( value );
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal( Transform value )
		{
			parentTransform?.children.Remove( this );
			parentTransform = value;
			value?.children.Add( this );
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint( localPosition ); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint( value ); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse( parentTransform.rotation ) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler( value ); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint( Vector3 p )
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale( localScale, p );
			return parentTransform == null ? local : parentTransform.TransformPoint( local );
		}

		public Vector3 InverseTransformPoint( Vector3 p )
		{
			Vector3 local = parentTransform == null ? p : parentTransform.InverseTransformPoint( p );
			Vector3 d = Quaternion.Inverse( localRotation ) * ( local - localPosition );
			return new Vector3( Div( d.x, localScale.x ), Div( d.y, localScale.y ), Div( d.z, localScale.z ) );
		}

		static float Div( float a, float b ) { return b == 0 ? 0 : a / b; }

		/// <summary>
		/// Looks only at direct children, by whole name. Unity's Find also takes a '/' path to
		/// deeper children.
		/// </summary>
		public Transform Find( string name ) { return children.FirstOrDefault( c => c.name == name ); }
		public Transform FindChild( string name ) { return Find( name ); }

		public void Rotate( Vector3 axis, float angle ) { localRotation = localRotation * Quaternion.AngleAxis( angle, axis ); }

		public void RotateAround( Vector3 point, Vector3 axis, float angle )
		{
			Quaternion q = Quaternion.AngleAxis( angle, axis );
			position = point + q * ( position - point );
			rotation = q * rotation;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage( AttributeTargets.Class )]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu( string menuName ) { }
	}
}
