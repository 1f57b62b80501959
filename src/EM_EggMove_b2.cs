/*
 * Repeatedly moves this object from its parent's position to a fixed point along the curve, but
 * only while the game mode flag is set. Each lap restarts from the current position of the chicken
 * numbered in the parent's name.
 */
using UnityEngine;

public class EM_EggMove_b2 : MonoBehaviour
{
    int Chicken_Number;

    public AnimationCurve curve;
    Vector3 ap;
    Vector3 bp;
    [Range(0.4f, 3)]
    float _t = 0;
    [Range(0.3f, 3)]
    float d = 0.7f;

    private void OnEnable()
    {
        ap = transform.parent.transform.position;
        bp = new Vector3(1.85f, -0.5f, -0.5f);
        string name = transform.parent.gameObject.name;
        string[] nameSplit = name.Split('_');
        // The parent name needs an integer after its first underscore, or the index or the Parse
        // throws.
        Chicken_Number = int.Parse(nameSplit[1]);
        // The lap length is randomized per enable, so eggs don't move in step.
        d = Random.Range(0.7f, 0.8f);
    }

    private void Update()
    {
        if (EM_GameSystem.GameModeChack == true)
        {
            _t = Mathf.Clamp(_t + Time.deltaTime, 0, d);
            float i = _t / d;
            this.transform.position = Vector3.Lerp(ap, bp, curve.Evaluate(i));
            if (_t == d)
            {
                _t = 0;
                ap = GameObject.Find("Chicken_" + Chicken_Number).transform.position;
                ap += new Vector3(0, 0.1f, 0); // y 0.1 준 부분은 mini 프럽 타일 스페이스 안에 들어가기 위해
            }
        }
    }
}
