/*
 * Turns disabling and enabling of its GameObject into a destruction effect and a restore. On
 * disable, unless the application is quitting, it spawns an effect prefab. If there are pieces, it
 * also records each piece's parent and local transform. It then adds a CubeDestructionController
 * to its parent and passes the first piece, the records and the parent Rigidbody's world centre of
 * mass. On a later enable it reparents the first piece and restores every piece from those
 * records.
 */
using UnityEngine;

public class CubeDestructionFX : MonoBehaviour
{
    /// <summary>
    /// The first entry is the target the controller detaches. It is also the piece reparented on
    /// enable.
    /// </summary>
    public Transform[] destroyablePieces;

    /// <summary>
    /// Set only when a disable actually handed pieces to a controller. OnEnable restores only then.
    /// </summary>
    private bool isDestroyed;

    /// <summary>
    /// Starts empty so the first disable builds the records. Later disables only refresh them.
    /// </summary>
    private CubeDestructionData[] piecesData;

    private Rigidbody rb;

    /// <summary>
    /// Set on quit so that shutdown-time disables spawn nothing.
    /// </summary>
    private bool isApplicationQuitting;

    public CubeDestructionFX()
        : base()
    {
        this.isDestroyed = false;
        this.piecesData = new CubeDestructionData[0];
    }

    //
    // Methods
    //
    private void OnApplicationQuit()
    {
        this.isApplicationQuitting = true;
    }

    private void OnDisable()
    {
        if (this.isApplicationQuitting)
        {
            return;
        }

        // The effect spawns at the cube's position even when there are no pieces.
        GameObject a = UnityEngine.Object.Instantiate(Resources.Load(ObfuscatedStrings.GetString(1517078411)) as GameObject, base.transform.position, Quaternion.identity) as GameObject;
        a.SetActive(true);
        if (this.destroyablePieces.Length > 0)
        {
            CubeDestructionController _component;
            if (this.rb == null)
            {
                // Cached lazily from the parent, which must carry a Rigidbody.
                this.rb = base.transform.parent.GetComponent<Rigidbody>();
            }
            // Read before any piece moves. It becomes the destroy point the pieces blast relative
            // to.
            Vector3 vector3 = this.rb.worldCenterOfMass;
            if (this.piecesData.Length == 0)
            {
                this.SetPieceData();
            }
            else
            {
                this.UpdatePieceData();
            }
            // A fresh controller is added on each destruction. It removes itself after starting
            // the piece animations.
            _component = base.transform.parent.gameObject.AddComponent<CubeDestructionController>();
            _component.DestroyThisComponent(this.destroyablePieces[0], this.piecesData, vector3);
            this.isDestroyed = true;
        }
    }

    private void OnEnable()
    {
        if (!this.isDestroyed || this.destroyablePieces.Length <= 0)
        {
            return;
        }
        this.isDestroyed = false;
        // The controller detached this piece, so it is reattached before restoring.
        this.destroyablePieces[0].transform.parent = base.transform;
        this.RestorePieces();
    }

    private void RestorePieces()
    {
        for (int i = 0; i < this.piecesData.Length; i++)
        {
            // The parent is restored first so the saved local values apply relative to the
            // original parent.
            this.piecesData[i].piece.parent = this.piecesData[i].parent;
            this.piecesData[i].piece.localPosition = this.piecesData[i].piecePosition;
            this.piecesData[i].piece.localRotation = Quaternion.Euler(this.piecesData[i].pieceRotation);
            this.piecesData[i].piece.localScale = this.piecesData[i].pieceScale;
            this.piecesData[i].piece.gameObject.SetActive(true);
        }
    }

    private void SetPieceData()
    {
        int num = this.destroyablePieces.Length;
        this.piecesData = new CubeDestructionData[num];
        for (int i = 0; i < num; i++)
        {
            this.piecesData[i] = new CubeDestructionData(this.destroyablePieces[i], this.destroyablePieces[i].parent, this.destroyablePieces[i].localPosition, this.destroyablePieces[i].localRotation.eulerAngles, this.destroyablePieces[i].localScale);
        }
    }

    /// <summary>
    /// Refreshes only position, rotation and scale. Piece and parent references, and the record
    /// count, stay from the first snapshot.
    /// </summary>
    private void UpdatePieceData()
    {
        int num = this.piecesData.Length;
        for (int i = 0; i < num; i++)
        {
            this.piecesData[i].piecePosition = this.piecesData[i].piece.localPosition;
            this.piecesData[i].pieceRotation = this.piecesData[i].piece.localRotation.eulerAngles;
            this.piecesData[i].pieceScale = this.piecesData[i].piece.localScale;
        }
    }
}
