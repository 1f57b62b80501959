/*
 * Moves this object once from its raised start to a fixed world point along the curve over d
 * seconds, then destroys it.
 */
using UnityEngine;

public class EM_EggMove : MonoBehaviour
{
    public AnimationCurve curve;
    Vector3 ap;
    Vector3 bp;
    [Range(0.2f, 3)]
    float _t = 0;
    [Range(0.2f, 3)]
    float d = 0.5f;

    private void Awake()
    {
        this.transform.position += new Vector3(0, 0.1f, 0); // y 0.1 준 부분은 mini 프럽 타일 스페이스 안에 들어가기 위해
        ap = this.transform.position;
        bp = new Vector3(1.9f, -0.5f, -0.5f);
    }

    void Update()
    {
        // Clamping lets _t land exactly on d, so the equality check below fires; e.g. after 0.25
        // s, i is 0.5.
        _t = Mathf.Clamp(_t + Time.deltaTime, 0, d);
        float i = _t / d;
        this.transform.position = Vector3.Lerp(ap, bp, curve.Evaluate(i));
        if (_t == d)
        {
            _t = 0;
            this.transform.position = ap;
            Destroy(this.gameObject);
        }
    }
}
