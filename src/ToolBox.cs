/*
 * Static helpers: two deep-copy routines that round-trip an object through BinaryFormatter in
 * memory, so copied types must be serializable, plus a point-to-line distance.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class ToolBox
{
    /// <summary>
    /// 深度Copy
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static T DeepCopy<T>(this T obj) where T : class
    {
        try
        {
            // A null input, or any serialization failure, returns null. Failures are logged rather
            // than thrown.
            if (obj == null)
                return default(T);
            BinaryFormatter bf = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                bf.Serialize(ms, obj);
                ms.Position = 0;
                return (T)bf.Deserialize(ms);
            }

        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
            return default(T);
        }

    }


    public static float DisPoint2Line(Vector3 point, Vector3 linePoint1, Vector3 linePoint2)
    {
        Vector3 p1 = point - linePoint1;
        Vector3 p2 = linePoint2 - linePoint1;
        Vector3 p3 = Vector3.Project(p1, p2);
        // Uses Pythagoras: the squared length of p1 minus the squared length of its projection on
        // the line. Point (0,1,0) against the line from (0,0,0) to (1,0,0) gives a zero projection
        // and distance 1. Abs keeps float rounding from taking a negative square root.
        return Mathf.Sqrt(Mathf.Abs(Mathf.Pow(Vector3.Magnitude(p1), 2) - Mathf.Pow(Vector3.Magnitude(p3), 2)));
    }

    /// <summary>
    /// Same round trip as DeepCopy, but without the null check or catch, so any exception reaches
    /// the caller.
    /// </summary>
    public static T Clone<T>(T RealObject)
    {
        using (Stream objectStream = new MemoryStream())
        {
            //利用 System.Runtime.Serialization二进制序列化工具

            IFormatter formatter = new BinaryFormatter();

            formatter.Serialize(objectStream, RealObject);

            objectStream.Seek(0, SeekOrigin.Begin);

            return (T)formatter.Deserialize(objectStream);
        }
    }
}
