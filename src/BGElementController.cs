/*
 * Recycles background tiles that are siblings under one parent. When a tile leaves every camera,
 * the tile at the trailing end of the row is jumped ahead by the whole row's width. It is then
 * reordered so that sibling order keeps matching screen order. The sign of the camera direction
 * decides which end counts as trailing. Optionally, a tile placed past a marker point shows a
 * second sprite instead of its base one.
 */
using UnityEngine;

public class BGElementController : MonoBehaviour
{
    [SerializeField]
    private bool extraSpriteEnabled;

    [SerializeField]
    private Sprite baseSprite;

    [SerializeField]
    private Sprite extraSprite;

    [SerializeField]
    private Transform extraPoint;

    private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// The shift is this tile's width times the parent's child count. For example, 5 tiles 4 units
    /// wide jump 20 units, landing just past the opposite end. This assumes every sibling is a tile
    /// of the same width.
    /// </summary>
    public void Move()
    {
        int childCount = transform.parent.childCount;
        float backgroundWidth = spriteRenderer.bounds.size.x;
        transform.position += CompetitionControllerTrack.Instance.cameraMan.cameraDirection * Vector3.right * backgroundWidth * childCount;

        //optimalise
        if (this.gameObject.activeInHierarchy)
        {
            if (CompetitionControllerTrack.Instance.cameraMan.cameraDirection > 0)
            {
                this.transform.SetAsLastSibling();
            }
            else
            {
                this.transform.SetAsFirstSibling();
            }
        }

        // The sprite is only reassigned when it differs from the current one.
        if (extraSpriteEnabled)
        {
            if (transform.position.x > extraPoint.position.x)
            {
                if (spriteRenderer.sprite != extraSprite)
                {
                    spriteRenderer.sprite = extraSprite;
                }
            }
            else
            {
                if (spriteRenderer.sprite != baseSprite)
                {
                    spriteRenderer.sprite = baseSprite;
                }
            }
        }
    }

    #region Optimisation
    /// <summary>
    /// This moves child 0 when moving right and the last child otherwise, which is not necessarily
    /// this tile.
    /// </summary>
    private void OnBecameInvisible()
    {
        if (CompetitionControllerTrack.Instance.cameraMan.cameraDirection > 0)
        {
            transform.parent.GetChild(0).GetComponent<BGElementController>().Move();
        }
        else
        {
            transform.parent.GetChild(transform.parent.childCount - 1).GetComponent<BGElementController>().Move();
        }
    }

    #endregion
}
