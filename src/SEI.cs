/// <summary>
/// Sound-effect index into SoundManager's clips. 0 button, 1 back and 2 finish are passed as
/// plain numbers.
/// </summary>
public enum SEI
{
	_pikupcoin	= 3,
	_bomb		= 4,
}
