/*
 * Scrolls a city silhouette endlessly by moving two copies along x at xSpeed units per second.
 * Each frame graphicA moves and graphicB is placed flush against it on the trailing side. Once
 * graphicA has passed fully beyond minX or maxX, the two swap roles, so the copy behind becomes
 * the leader. A speed of zero moves nothing.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CitySilhouettesMover : MonoBehaviour
{
    public int minX;

    public int maxX;

    public float xSpeed;

    public SpriteRenderer graphicA;

    public SpriteRenderer graphicB;

    public SpriteRenderer floorGraphic;

    private float origXSpeed;

    private float origYPosA;

    private float origYPosB;

    private float origYPosFloor;

    public CitySilhouettesMover()
    {
        minX = -384;
        maxX = 384;
        xSpeed = -50f;
    }

    public virtual void Start()
    {
        origXSpeed = xSpeed;
        origYPosA = graphicA.transform.localPosition.y;
        origYPosB = graphicB.transform.localPosition.y;
        if (floorGraphic != null)
        {
            origYPosFloor = floorGraphic.transform.localPosition.y;
        }
    }

    public virtual void Flare()
    {
    }

    public virtual void Update()
    {
        SpriteRenderer swap = null;
        float step = Time.deltaTime * xSpeed;
        float newX = graphicA.transform.localPosition.x + step;
        Vector3 localPosition = graphicA.transform.localPosition;
        localPosition.x = newX;
        graphicA.transform.localPosition = localPosition;
        if (xSpeed < 0f)
        {
            // When moving left, B rides at A's right bound. The swap happens once A's right edge
            // is left of minX, which is -384 by default.
            float followX = graphicA.bounds.max.x;
            Vector3 followPosition = graphicB.transform.localPosition;
            followPosition.x = followX;
            graphicB.transform.localPosition = followPosition;
            if (graphicA.bounds.max.x < (float)minX)
            {
                swap = graphicA;
                graphicA = graphicB;
                graphicB = swap;
                // After the swap, the new follower is repositioned off the new leader within the
                // same frame.
                float wrappedX = graphicA.bounds.max.x;
                Vector3 wrappedPosition = graphicB.transform.localPosition;
                wrappedPosition.x = wrappedX;
                graphicB.transform.localPosition = wrappedPosition;
            }
        }
        else if (xSpeed > 0f)
        {
            // When moving right, B is placed at A's left bound minus twice its own extents, which
            // is B's width. With a 768-wide B and A's left bound at 0, B sits at -768.
            float followX = graphicA.bounds.min.x - graphicB.bounds.extents.x * 2f;
            Vector3 followPosition = graphicB.transform.localPosition;
            followPosition.x = followX;
            graphicB.transform.localPosition = followPosition;
            if (graphicA.bounds.min.x > (float)maxX)
            {
                swap = graphicA;
                graphicA = graphicB;
                graphicB = swap;
                float wrappedX = graphicA.bounds.min.x - graphicB.bounds.extents.x * 2f;
                Vector3 wrappedPosition = graphicB.transform.localPosition;
                wrappedPosition.x = wrappedX;
                graphicB.transform.localPosition = wrappedPosition;
            }
        }
    }
}
