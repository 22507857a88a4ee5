// Stand-in for the studio's config server: serves the files of a folder over HTTP on 127.0.0.1,
// whatever host name a request names, so a client whose http_proxy points here gets the folder's
// file for the URL's path.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class ConfigServer
{
	/// <summary>
	/// Serves the folder on the port (0 takes a free one) and returns the port.
	/// </summary>
	public static int Start( string folder, int port )
	{
		var listener = new TcpListener( IPAddress.Loopback, port );
		listener.Start();
		Task.Run( async () => {
			while( true ) {
				TcpClient client = await listener.AcceptTcpClientAsync();
				_ = Task.Run( () => Serve( client, folder ) );
			}
		} );
		return ( (IPEndPoint)listener.LocalEndpoint ).Port;
	}

	static void Serve( TcpClient client, string folder )
	{
		using( client )
		using( NetworkStream stream = client.GetStream() ) {
			var reader = new StreamReader( stream, Encoding.ASCII );
			string target = reader.ReadLine()?.Split( ' ' )[ 1 ] ?? "/";
			while( !string.IsNullOrEmpty( reader.ReadLine() ) ) { }
			string path = Uri.TryCreate( target, UriKind.Absolute, out Uri uri ) ? uri.AbsolutePath : target;
			string file = Path.Combine( folder, Uri.UnescapeDataString( path ).TrimStart( '/' ) );
			bool found = File.Exists( file );
			byte[] body = found ? File.ReadAllBytes( file ) : Encoding.ASCII.GetBytes( "Not Found" );
			string head = "HTTP/1.1 " + ( found ? "200 OK" : "404 Not Found" ) + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
				+ body.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write( Encoding.ASCII.GetBytes( head ) );
			stream.Write( body );
		}
	}
}
