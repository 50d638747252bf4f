/*
 * Card component that loads the picture at dataImage's path asynchronously. It fits the picture
 * into a box at most 200 wide and 80 high and keeps its aspect ratio. The seleccionado flag and
 * the selectedImage badge are set from outside, by the gallery script's tap handler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class TarjetasImagenesPrefabScript : MonoBehaviour
{
    public bool seleccionado;

    public Image imagen;

    public Image selectedImage;

    public Imagenes dataImage;

    public void loadImage()
    {
        if (dataImage.path != null)
        {
            // Nothing is loaded for a null path.
            StartCoroutine(UtilitisScript.LoadTexture(dataImage.path, (Texture2D _SpriteTexture) =>
            {
                if (_SpriteTexture != null)
                {
                    imagen.sprite = Sprite.Create(_SpriteTexture, new Rect(0.0f, 0.0f, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                    float perc = 1;
                    if (_SpriteTexture.width > _SpriteTexture.height)
                    {
                        perc = 200f / _SpriteTexture.width;
                    }
                    else
                    {
                        perc = 80f / _SpriteTexture.height;
                    }

                    // The height clamp covers wide but tall pictures. For a 400x300 texture, the
                    // width rule first gives 0.5 and a height of 150. The clamp lowers perc to
                    // 80/300, which yields about 107x80.
                    if(perc * _SpriteTexture.height > 80)
                    {
                        perc = 80f / _SpriteTexture.height;
                    }
                    imagen.GetComponent<RectTransform>().sizeDelta = new Vector2(perc * _SpriteTexture.width, perc * _SpriteTexture.height);
                }
                else
                {
                    Debug.Log("*** ATENCION!!! Error cargando la textura: " + dataImage.path);
                }
            }));
        }        
    }
}
