/*
 * Stores a Transform's position, rotation and scale when constructed, and RestInfo writes them
 * back. Space.Self uses local values, while Space.World uses world position and rotation. Scale is
 * local in both spaces, since Unity's world scale is read-only.
 */
using UnityEngine;

public class TransInfo
{
    protected Vector3 pos;
    protected Vector3 angle;
    protected Vector3 scale;

    protected Space currentSpace;
    protected Transform opTran;

    public TransInfo(Transform _tran, Space _s = Space.Self)
    {
        opTran = _tran;
        currentSpace = _s;
        if(_s == Space.Self)
        {
            pos = _tran.localPosition;
            angle = _tran.localEulerAngles;
            scale = _tran.localScale;
        }
        else if (_s == Space.World)
        {
            pos = _tran.position;
            angle = _tran.eulerAngles;
            scale = _tran.localScale;
        }
    }

    public void RestInfo()
    {
        if (currentSpace == Space.World)
        {
            opTran.position = pos;
            opTran.eulerAngles = angle;
        }
        else if (currentSpace == Space.Self)
        {
            opTran.localPosition = pos;
            opTran.localEulerAngles = angle;
        }
        // Scale is restored in either space, always as local scale.
        opTran.localScale = scale;
    }
}
