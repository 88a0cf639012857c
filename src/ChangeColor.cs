/*
 * After a delay on enable, sets the sprite to the start color and eases it toward the end color
 * each frame, stopping once the two are equal.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour
{

    public float speed;
    public float delayOnEnable;
    public Color startColor;
    public Color endColor;
    SpriteRenderer _sprite;
    public bool isRunning;
    Vector4 _colorVector;
    Vector4 fractionToAdd;
    // Use this for initialization
    void OnEnable()
    {
        Invoke("StartAnimating", delayOnEnable);

    }
    void StartAnimating()
    {
        _sprite = GetComponent<SpriteRenderer>();
        _sprite.color = startColor;
        _colorVector = endColor;
        isRunning = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isRunning)
        {
            if (_sprite.color != endColor)
            {
                // Lerp by a fixed fraction moves that share of the remaining gap, so speed 0.1
                // closes 10% each frame; alpha is then forced to 1.
                _colorVector = Vector4.Lerp(_sprite.color, endColor, speed);
                _colorVector = new Vector4(_colorVector.x, _colorVector.y, _colorVector.z, 1);
                _sprite.color = _colorVector;
            }
            else
            {
                isRunning = false;
            }

        }
    }
}
