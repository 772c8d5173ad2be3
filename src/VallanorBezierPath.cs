/*
 * Keeps a path made of quadratic Bezier segments: segment i runs from nodes[i] to nodes[i + 1]
 * with nodeHelpers[i] as its control point. Draw shows the path as editor gizmos, and
 * DrawOnPostRender draws it with immediate-mode GL lines at runtime. CalculatePathLength
 * approximates each segment by a polyline and stores the running totals in lengthOnNodes.
 * GetPointOnLength uses those totals to turn a distance along the path into a position.
 */
using UnityEngine;
using System.Collections.Generic;

//! VallanorBezierPath makes and visualize quadratic bezier curve
/*!
With this script object you can make and visualize "Bezier path".
*/

[AddComponentMenu("vallanorBezier/VallanorBezierPath")]
public class VallanorBezierPath : MonoBehaviour {
    //显示控制
    public bool bEditMode = true; ///< "编辑模式"
    public int iSmoothOnGUI = 5; ///< 如果要显示线，会参考此数值做出平滑画面。
    public int iSmoothOnCalculate = 50;///< 计算BezierPath长度的时候，如果线存在弯曲会做出平滑的折线。这个变量就是折线程度，数值越大精度越高，但也会影响性能
    public bool bDrawEnable = true; ///< 单纯是否"显示"而已

    public bool bInitialized;

    public List<Vector3> nodes = null; ///< "节点", 曲线经过的锚点
    /// <summary>
    /// Segment i uses nodeHelpers[i], so this list needs at least nodes.Count - 1 entries.
    /// </summary>
    public List<Vector3> nodeHelpers = null; ///< "节点帮助器", 两个节点之间的控制点
    public int iNodeCount;

    public List<GameObject> objNodes; ///< "BezierPath"所有的"节点"对象
    public List<GameObject> objNodeHelpers; ///< 所有"节点帮助器"(nodeHelper)对象

    public float fPathLength;
    /// <summary>
    /// Cumulative length at each node: entry 0 is 0, and entry i + 1 is the total length through
    /// segment i.
    /// </summary>
    public List<float> lengthOnNodes = new List<float>();

    public Material lineMaterial; ///< lineMaterial 是绘制 BezierPath 路线的材质。 ps.参阅 bDrawEnable 参数

    //控制"子对象"的分布
    public float fChildArrangeStart = .1f; ///< "子对象"分布开始位置 
    public float fChildArrangeEnd = .9f; ///< "子对象"分布结束位置

    /// <summary>
    /// Samples each segment at six evenly spaced parameters (t = 0, 0.2, ... 1), independent of
    /// iSmoothOnGUI. A segment's t = 1 sample equals the next segment's start node, so each
    /// interior node appears twice in the list.
    /// </summary>
    public List<Vector3> GetDrawPoints()
    {
        List<Vector3> points = new List<Vector3>();

        if (nodes == null) return points;
        if (nodes.Count < 2) return points;

        Vector3 from;
        Vector3 to;
        Vector3 toNode;
        Vector3 p;
        int iSmooth = 6;

        for (int i = 0; i < nodes.Count - 1; ++i)
        {
            from = nodes[i];
            to = nodeHelpers[i];
            toNode = nodes[i + 1];

            for (int k = 0; k < iSmooth; ++k)
            {
                if (k == 0)
                {
                    points.Add(from);
                }
                else
                {
                    float t = ((float)k) / ((float)(iSmooth - 1));

                    // De Casteljau form of the quadratic Bezier: interpolate along both control
                    // legs, then between the two results.
                    p = (1.0f - t) * ((1.0f - t) * from + t * to) + t * ((1.0f - t) * to + t * toNode);

                    points.Add(p);
                }
            }
        }

        return points;
    }

    /// <summary>
    /// Produces the same curve as Draw through GL line pairs, so it only shows output when called
    /// while a camera is rendering. It does nothing without a lineMaterial.
    /// </summary>
    public void DrawOnPostRender()
    {
        if (bDrawEnable == false) return;
        if (lineMaterial == null) return;

        if (nodes == null) return;
        if (nodes.Count < 2) return;

        Vector3 prev = Vector3.zero;
        Vector3 from;
        Vector3 to;
        Vector3 p = Vector3.zero;

        GL.PushMatrix();
        lineMaterial.SetPass(0);
        GL.Begin(GL.LINES);

        for (int i = 0; i < nodes.Count; ++i)
        {
            if (i == 0)
            {
                prev = nodes[i];
                continue;
            }

            from = nodes[i];
            // Walks each segment backward: from is the segment's end node and prev its start,
            // which traces the same curve with t mirrored.
            to = nodeHelpers[i - 1];

            for (int k = 0; k < iSmoothOnGUI; ++k)
            {
                if (k == 0)
                {
                    p = from;
                }
                else
                {
                    // iSmoothOnGUI samples give iSmoothOnGUI - 1 lines per segment; with 5, t
                    // steps by 0.25.
                    float t = ((float)k) / ((float)(iSmoothOnGUI - 1));

                    Vector3 xcp = (1.0f - t) * ((1.0f - t) * from + t * to) + t * ((1.0f - t) * to + t * prev);

                    GL.Vertex3(p.x, p.y, p.z);
                    GL.Vertex3(xcp.x, xcp.y, xcp.z);

                    p = xcp;
                }
            }

            // The current node becomes the start of the next segment.
            prev = from;
        }

        GL.End();
        GL.PopMatrix();
    }

    //在编辑器中用 Gizmos 绘制路线
    void Draw()
    {
        if (bDrawEnable == false) return;

        if (nodes == null) return;
        if (nodes.Count < 2) return;

        Vector3 prev = Vector3.zero;
        Vector3 from;
        Vector3 to;
        Vector3 p = Vector3.zero;

        for (int i = 0; i < nodes.Count; ++i)
        {
            if (i == 0)
            {
                prev = nodes[i];
                continue;
            }

            from = nodes[i];
            to = nodeHelpers[i - 1];//left,right node common help

            for (int k = 0; k < iSmoothOnGUI; ++k)
            {
                if (k == 0)
                {
                    p = from;
                }
                else
                {
                    float t = ((float)k) / ((float)(iSmoothOnGUI - 1));

                    //BNA
                    Vector3 xcp = (1.0f - t) * ((1.0f - t) * from + t * to) + t * ((1.0f - t) * to + t * prev);

                    Gizmos.DrawLine(p, xcp);

                    p = xcp;
                }
            }

            prev = from;
        }

    }

    /// <summary>
    /// Both gizmo callbacks draw, so the path is visible whether or not the object is selected.
    /// </summary>
    void OnDrawGizmos()
    {
        Draw();
    }

    void OnDrawGizmosSelected()
    {
        Draw();
    }

    /// <summary>
    /// Sums chord lengths between iSmoothOnCalculate samples per segment; with 50, t steps by 1/49.
    /// If nodeHelpers runs out, the loop stops early and lengthOnNodes covers only the segments
    /// measured so far.
    /// </summary>
    public void CalculatePathLength()
    {
        lengthOnNodes = new List<float>();
        lengthOnNodes.Add(0.0f);
        fPathLength = 0f;

        for (int i = 0; i < nodes.Count - 1; ++i)
        {
            if (i >= nodeHelpers.Count) return;

            Vector3 from = nodes[i];
            Vector3 to = nodeHelpers[i];
            Vector3 toNode = nodes[i + 1];
            Vector3 prev = Vector3.zero;
            Vector3 p = Vector3.zero;

            //B点坐标 = (1－t) [ (1－t)P0 + tP1 ] + t [ (1－t)P1 + tP2 ] 
            for (int k = 0; k < iSmoothOnCalculate; ++k)
            {
                if (k == 0)
                {
                    prev = from;
                }
                else
                {
                    float t = ((float)k) / ((float)(iSmoothOnCalculate - 1));

                    p = (1.0f - t) * ((1.0f - t) * from + t * to) + t * ((1.0f - t) * to + t * toNode);

                    fPathLength += Mathf.Abs(Vector3.Distance(p, prev));

                    prev = p;
                }
            }

            lengthOnNodes.Add(fPathLength);
        }
    }

    public float GetPathLength()
    {
        return fPathLength;
    }

    /// <summary>
    /// Example: with cumulative lengths 0, 4, 10 and fL = 7, segment 0 is skipped and len becomes
    /// 3. Segment 1 is then evaluated at t = 3 / 6 = 0.5.
    /// </summary>
    public Vector3 GetPointOnLength(float fL)
    {

        // Lengths are computed only on first use. After nodes are edited, CalculatePathLength has
        // to be called again, or the old totals are used.
        if (lengthOnNodes == null)
        {
            CalculatePathLength();
        }
        else if (lengthOnNodes.Count == 0)
        {
            CalculatePathLength();
        }

        // Any distance at or beyond the total returns the final node.
        if (fL >= fPathLength) return nodes[nodes.Count - 1];

        float len = fL;

        for (int i = 0; i < lengthOnNodes.Count - 1; ++i)
        {
            if ((fL - lengthOnNodes[i + 1]) > 0.0f)
            {
                len -= lengthOnNodes[i + 1] - lengthOnNodes[i];
            }
            else
            {
                if (i > nodes.Count - 2)
                {
                    Debug.Log("Error :VallanorBezierPath: GetPointOnLength error in array lists");
                    return Vector3.zero;
                }

                Vector3 from = nodes[i];
                Vector3 to = nodeHelpers[i];
                Vector3 toNode = nodes[i + 1];

                //B点坐标 = (1－t) [ (1－t)P0 + tP1 ] + t [ (1－t)P1 + tP2 ] 
                float t = len / (lengthOnNodes[i + 1] - lengthOnNodes[i]);
                Vector3 p = (1.0f - t) * ((1.0f - t) * from + t * to) + t * ((1.0f - t) * to + t * toNode);
                return p;
            }
        }

        Debug.Log("Error :VallanorBezierPath: GetPointOnLength unexpected point");
        return Vector3.zero;
    }

    /// <summary>
    /// Closed-form arc length of one quadratic segment for t from 0 to 1. With a = P0 - 2P1 + P2
    /// and b = 2(P1 - P0), the derivative is 2at + b. A, B and C are the coefficients of its
    /// squared length, At² + Bt + C, whose square root is integrated analytically.
    /// </summary>
    private float blen(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        Vector3 a;
        a.x = p0.x - 2.0f * p1.x + p2.x;
        a.y = p0.y - 2.0f * p1.y + p2.y;
        a.z = p0.z - 2.0f * p1.z + p2.z;

        Vector3 b;
        b.x = 2.0f * p1.x - 2.0f * p0.x;
        b.y = 2.0f * p1.y - 2.0f * p0.y;
        b.z = 2.0f * p1.z - 2.0f * p0.z;

        float A = 4.0f * (a.x * a.x + a.y * a.y + a.z * a.z);
        float B = 4.0f * (a.x * b.x + a.y * b.y + a.z * b.z);
        float C = (b.x * b.x + b.y * b.y + b.z * b.z);
        // Twice the curve's speed at t = 1; C_2 below is twice the speed at t = 0.
        float Sabc = 2.0f * Mathf.Sqrt(A + B + C);
        float A_2 = Mathf.Sqrt(A);
        float A_32 = 2.0f * A * A_2;
        float C_2 = 2.0f * Mathf.Sqrt(C);
        float BA = B / A_2;

        return (A_32 * Sabc + A_2 * B * (Sabc - C_2) + (4.0f * C * A - B * B) * Mathf.Log((2.0f * A_2 + BA + Sabc) / (BA + C_2))) / (4.0f * A_32);
    }
}
