/*
 * Adds Vector3 helpers. Direction returns the unit vector from a point toward another point or a
 * transform's position. Flat removes the height.
 */
using UnityEngine;

public static class Vector3Extension
{
	public static Vector3 Direction(this Vector3 _Origine, Vector3 _Destination)
	{
		// When the two points match, the result is the zero vector.
		return (_Destination - _Origine).normalized;
	}

	public static Vector3 Direction(this Vector3 _Origine, Transform _Destination)
	{
		return (_Destination.position - _Origine).normalized;
	}

	public static Vector3 Flat(this Vector3 _Origine)
	{
		// The parameter is a struct copy, so the caller's vector keeps its y.
		_Origine.y = 0;
		return _Origine;
	}
}
