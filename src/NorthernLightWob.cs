/*
 * Builds a stack of strips under this object, spaced PixelTools.PIXEL_SIZE apart, each showing one
 * sprite slice, and sways every strip sideways on a sine wave each frame. Each line is one radian
 * out of phase with the one above, so the image ripples.
 */
using UnityEngine;

public class NorthernLightWob : MonoBehaviour {
  public GameObject[] tokens;
  public float wobWidth;
  private float offset;
  public float wobSpeed;
  public GameObject tilePrefab;
  private Sprite[] tokenSprites;

  public int linesNumber;
  // Use this for initialization
  void Start () {
    StartFx();
  }

  public void StartFx(){
    CreateImage();
  }

  private void CreateImage(){
    string path = "Sprites/IcelandBusPlace/ar_northern_light";
    tokenSprites = Resources.LoadAll<Sprite> (path);
    tokens =  new GameObject[linesNumber];
    Vector3 start = transform.position;

    for (int i = 0; i < linesNumber; i++){
      Vector3 tpos = new Vector3(start.x, start.y - (i*PixelTools.PIXEL_SIZE), 0);
      tokens[i] = Instantiate(tilePrefab, tpos, Quaternion.identity);
      tokens[i].transform.position = tpos;
      // If there are fewer slices than lines, the extra strips keep the prefab's sprite and are
      // not parented.
      try{
        tokens[i].transform.GetComponent<SpriteRenderer>().sprite = tokenSprites[i];
        tokens[i].transform.parent = transform;
      } catch (System.IndexOutOfRangeException){
        // do nothin
      }
    }
  }

  /// <summary>
  /// Reloads slices from this path onto the existing strips; strips beyond the slice count keep
  /// their sprite.
  /// </summary>
  public void ShowImage(){
    string path = "ar_northern_light";
    tokenSprites = Resources.LoadAll<Sprite> (path);
    for (int i = 0; i < linesNumber; i++){
      try{
        tokens[i].transform.GetComponent<SpriteRenderer>().sprite = tokenSprites[i];
        tokens[i].transform.parent = transform;
      } catch (System.IndexOutOfRangeException){
        // do nothin
      }
    }
  }

  // Update is called once per frame
  void Update () {
    DoWobWob();
  }

  private void DoWobWob(){
    Vector3 center = transform.position;
    Vector3 newPos;
    GameObject token;
    float time = Time.time;
    for (int i = 0; i < linesNumber; i++){
      // E.g. wobWidth 3 moves a strip up to three pixel sizes either side of centre; y and z are
      // left unchanged.
      offset = wobWidth*PixelTools.PIXEL_SIZE * Mathf.Sin(time * wobSpeed + i);
      token = tokens[i];
      newPos = new Vector3 (center.x + offset , token.transform.position.y, token.transform.position.z);
      token.transform.position = newPos;
    }
  }
}
