// A small working replacement for the iTween Visual Editor's event component, written from what
// GUIController calls: a named tween on its object, played over Values["time"] seconds of scaled
// time, ending exactly on its target.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
    public string tweenName;
    /// <summary>"path" (Values["path"], Vector3[]), "position", "rotation" (Euler angles), "scale" (each a Vector3) or "alpha" (a float).</summary>
    public string type;
    public Dictionary<string, object> Values = new Dictionary<string, object>();

    public static iTweenEvent GetEvent(GameObject obj, string name)
    {
        return obj.GetComponents<iTweenEvent>().FirstOrDefault(e => e.tweenName == name);
    }

    public void Play()
    {
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        float time = (float)Values["time"];
        Vector3 position = transform.position, angles = transform.rotation.eulerAngles, scale = transform.localScale;
        float alpha = type == "alpha" ? renderer.material.color.a : 0;
        float done = 0;
        while (true)
        {
            done = time > 0 ? Mathf.Min(1, done + Time.deltaTime / time) : 1;
            switch (type)
            {
                case "path":
                    transform.position = AlongPath((Vector3[])Values["path"], done);
                    break;
                case "position":
                    transform.position = Vector3.Lerp(position, (Vector3)Values["position"], done);
                    break;
                case "rotation":
                    transform.rotation = Quaternion.Euler(Vector3.Lerp(angles, (Vector3)Values["rotation"], done));
                    break;
                case "scale":
                    transform.localScale = Vector3.Lerp(scale, (Vector3)Values["scale"], done);
                    break;
                case "alpha":
                    Color color = renderer.material.color;
                    color.a = Mathf.Lerp(alpha, (float)Values["alpha"], done);
                    renderer.material.color = color;
                    break;
            }
            if (done >= 1)
                yield break;
            yield return null;
        }
    }

    // The point that lies that fraction of the way along the path's length.
    static Vector3 AlongPath(Vector3[] path, float fraction)
    {
        float length = 0;
        for (int i = 1; i < path.Length; i++)
            length += Vector3.Distance(path[i - 1], path[i]);
        float left = fraction * length;
        for (int i = 1; i < path.Length; i++)
        {
            float leg = Vector3.Distance(path[i - 1], path[i]);
            if (left <= leg && leg > 0)
                return Vector3.Lerp(path[i - 1], path[i], left / leg);
            left -= leg;
        }
        return path[path.Length - 1];
    }
}
