/*
 * A bird repeatedly flies across the map in a straight line at flyHeight. RepeatFlyAcross stores
 * the map and starts an endless coroutine. Each round waits a random delay, then picks a path from
 * one side of a bordered rectangle around the map to the opposite side. It runs Fly to completion
 * before the next round, so flights never overlap. RepeatFlyAcross must be called first because
 * the path uses the stored map's size.
 */
using UnityEngine;
using System.Collections;

public class Bird : MonoBehaviour
{
    private MapManager mapInfo;
    public float waitMin = 1;
    public float waitMax = 5;
    public float speedMin = 10;
    public float speedMax = 20;
    public float flyHeight = 3;

    public void RepeatFlyAcross(MapManager map)
    {
        this.mapInfo = map;
        StartCoroutine(RepeatFlyAcrossMap());
    }

    private IEnumerator RepeatFlyAcrossMap()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(this.waitMin, this.waitMax));

            Vector3 from = Vector3.zero;
            Vector3 to = Vector3.zero;
            this.FindRandomFlyPath(out from, out to);
            yield return StartCoroutine(Fly(from, to, Random.Range(this.speedMin, this.speedMax)));
        }
    }

    private void FindRandomFlyPath(out Vector3 from, out Vector3 to)
    {
        float cellSize = this.mapInfo.cellSize;
        // The map spans rows times cellSize along x and cols times cellSize along z. With 10 rows
        // of size 2 and the 20 border, the fly area runs from x -20 to x 40.
        float mapWidth = this.mapInfo.rows * cellSize;
        float mapHeight = this.mapInfo.cols * cellSize;
        float border = 20f;

        Rect flyArea = new Rect();
        flyArea.x = -border;
        flyArea.y = -border;
        flyArea.width = mapWidth + 2 * border;
        flyArea.height = mapHeight + 2 * border;

        // vertical or horizontal?
        var verticalOrHorizontal = Random.value > 0.5f;
        if (verticalOrHorizontal)
        {
            // The two ends sit on the low-x and high-x edges of the area, and each takes its own
            // random z, so the path is usually diagonal.
            var left = new Vector3(flyArea.x, this.flyHeight, Random.Range(flyArea.y, flyArea.y + flyArea.height));
            var right = new Vector3(flyArea.x + flyArea.width, this.flyHeight, flyArea.y + flyArea.height - Random.Range(flyArea.y, flyArea.y + flyArea.height));

            var leftOrRight = Random.value > 0.5f;
            if (leftOrRight)
            {
                from = left;
                to = right;
            }
            else
            {
                from = right;
                to = left;
            }
        }
        else
        {
            var bottom = new Vector3(Random.Range(flyArea.x, flyArea.x + flyArea.width), this.flyHeight, flyArea.y);
            var up = new Vector3(flyArea.x + flyArea.width - Random.Range(flyArea.x, flyArea.x + flyArea.width), this.flyHeight, flyArea.y + flyArea.height);

            var bottomOrUp = Random.value > 0.5f;
            if (bottomOrUp)
            {
                from = bottom;
                to = up;
            }
            else
            {
                from = up;
                to = bottom;
            }
        }
    }

    private IEnumerator Fly(Vector3 fromPos, Vector3 toPos, float speed)
    {
        float startTime = Time.time;
        // Duration is distance over speed, so 100 units at speed 20 takes 5 seconds. The bird is
        // turned to face the far end once and never again during the flight.
        float duration = Vector3.Distance(fromPos, toPos) / speed;
        this.transform.localRotation = Quaternion.LookRotation(toPos - fromPos);
        while (Time.time < startTime + duration)
        {
            this.transform.localPosition = Vector3.Lerp(fromPos, toPos, (Time.time - startTime) / duration);

            yield return null;
        }

        // Snapping to the end covers the last frame, where the lerp fraction stopped short of 1.
        this.transform.localPosition = toPos;
    }
}
