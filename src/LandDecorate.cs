/*
 * CarpetTiling scales its parent and the carpet texture's tiling from matching tables, and
 * LandDecorate removes its own GameObject once a carpet level reaches its Level.
 */
using UnityEngine;

public class CarpetTiling : MonoBehaviour
{
    Transform parentTsm;
    Material carpetMat;
    float[] scales = new float[] { 0.25f, 0.3f, 0.35f, 0.4f, 0.45f, 0.5f };
    float[] tilings = new float[] { 1.25f, 1.5f, 1.75f, 2f, 2.25f, 2.5f };

    void Awake()
    {
        parentTsm = transform.parent;
        carpetMat = renderer.material;
    }

    public void SetCarpet(int level)
    {
        if (parentTsm == null || carpetMat == null)
        {
            return;
        }
        
        // Clamping keeps the index inside both six-entry tables; for example, level 3 gives a
        // parent scale of 0.4 and a 2×2 tiling.
        level = Mathf.Clamp(level, 0, 5);
        parentTsm.localScale = new Vector3(scales[level], scales[level], scales[level]);
        carpetMat.mainTextureScale = new Vector2(tilings[level], tilings[level]);
    }
}

public class LandDecorate : MonoBehaviour {

    public int Level = 0;
    public void UpdateState(int carpetLevel)
    {
        if (Level <= carpetLevel) {
            Destroy(gameObject);
        }   
    }
}
