// Stand-in for the Lobi play-movie service: opening the movie list and posting a play movie each
// print one line.
using System;

public static class LobiRec
{
	public static void PresentLobiPlay() { Console.WriteLine( "[Lobi] everyone's play movies opened" ); }

	public static void PresentLobiPost( string description ) { Console.WriteLine( "[Lobi] play movie posted: \"" + description + "\"" ); }
}
