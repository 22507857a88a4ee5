// Stand-in for the Unity engine's vector and rotation maths (UnityEngine.Vector3, Quaternion).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z = 0f ) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt( sqrMagnitude ); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		/// <summary>
		/// t is not clamped here, so a t outside 0 to 1 gives a point beyond a or b, unlike Unity's
		/// Vector3.Lerp, which clamps t to the range 0 to 1 first.
		/// </summary>
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { return a + ( b - a ) * t; }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }

		public override string ToString()
		{
			return string.Format( CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z );
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Quaternion r = q * new Quaternion( v.x, v.y, v.z, 0 ) * Inverse( q );
			return new Vector3( r.x, r.y, r.z );
		}

		public static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }

		public static Quaternion AngleAxis( float angle, Vector3 axis )
		{
			Vector3 n = axis.normalized;
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin( half );
			return new Quaternion( n.x * s, n.y * s, n.z * s, (float)Math.Cos( half ) );
		}

		/// <summary>
		/// Rotates about z, then x, then y, in degrees, as the engine does.
		/// </summary>
		public static Quaternion Euler( float x, float y, float z )
		{
			return AngleAxis( y, Vector3.up ) * AngleAxis( x, Vector3.right ) * AngleAxis( z, new Vector3( 0, 0, 1 ) );
		}

		public static Quaternion Euler( Vector3 e ) { return Euler( e.x, e.y, e.z ); }

		public Vector3 eulerAngles
		{
			get {
				double m12 = 2 * ( y * z - w * x );
				double sx = Math.Max( -1.0, Math.Min( 1.0, -m12 ) );
				double ex = Math.Asin( sx );
				double ey, ez;
				if( Math.Abs( sx ) < 0.9999 ) {
					ey = Math.Atan2( 2 * ( x * z + w * y ), 1 - 2 * ( x * x + y * y ) );
					ez = Math.Atan2( 2 * ( x * y + w * z ), 1 - 2 * ( x * x + z * z ) );
				}
				else {
					ey = Math.Atan2( -2 * ( x * z - w * y ), 1 - 2 * ( y * y + z * z ) );
					ez = 0;
				}
				return new Vector3( Degrees( ex ), Degrees( ey ), Degrees( ez ) );
			}
		}

		static float Degrees( double radians )
		{
			double d = radians * 180.0 / Math.PI % 360.0;
			if( d < 0 ) d += 360.0;
			return (float)( d >= 359.9999 ? 0 : d );
		}
	}
}
