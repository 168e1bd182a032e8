using UnityEngine;

/// <summary>
/// The giant mosquito boss (Type Moskitor).
/// </summary>
public class Moskitor : ABoss
{
}
