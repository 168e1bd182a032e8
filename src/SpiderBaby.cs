/*
 * On start, a spider baby holds still and glides outward from CenterPosition, then resumes the
 * velocity it had after base.Start.
 */
using System.Collections;
using UnityEngine;

public class SpiderBaby : ExplodingPiecesEnemy
{
    public float DeploySpeed;
    Vector2 _savedSpeed;

    public Vector3 CenterPosition { get; set; }
    public float Radius { get; set; }

    public void Start()
    {
        base.Start();
        _savedSpeed = GetComponent<Rigidbody2D>().velocity;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        StartCoroutine("Expend");
    }

    IEnumerator Expend()
    {
        Vector3 directionUnit = (transform.position - CenterPosition).normalized;
        float ratio = Random.Range(0.6f, 1);
        // The target lies on the line from the center through the current position, at 60 to 100%
        // of Radius. Center (0,0), position (1,0), Radius 2 and ratio 0.8 give (1.6,0).
        Vector3 targetPosition = CenterPosition + directionUnit*ratio*Radius;

        while (transform.position != targetPosition)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * DeploySpeed);
            yield return null;
        }

        GetComponent<Rigidbody2D>().velocity = _savedSpeed;
    }
}
