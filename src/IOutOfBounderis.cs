using UnityEngine;

/// <summary>
/// Objects that check their own position against the screen edges.
/// </summary>
public interface IOutOfBounderis 
{
	// checks if the object is within screen's bounderis
	void CheckScreenBounderis();
}
