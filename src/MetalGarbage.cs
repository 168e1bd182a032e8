using UnityEngine;

public class MetalGarbage : AGarbage
{
    public int NbMetal;

    protected void Start()
    {
    }

    protected void OnTriggerEnter2D(Collider2D other)
    {
    }
}
