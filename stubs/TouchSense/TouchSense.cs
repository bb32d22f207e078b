// Stand-in for the TouchSense haptics plug-in: there is no haptics device here, so each built-in
// effect played is printed with its number.
using System;

public class TouchSense
{
	public static readonly TouchSense instance = new TouchSense();

	public void playBuiltinEffect(int effect)
	{
		Console.WriteLine("TouchSense effect " + effect);
	}
}
