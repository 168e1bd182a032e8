using UnityEngine;

public class Moskitor : ABoss
{
}
