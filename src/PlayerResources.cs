/*
 * Raises the rupee and key counts to their maximums and fills each spawn area with one icon per
 * unit, laid out in rows of ten.
 */
using UnityEngine;

public class PlayerResources : MonoBehaviour
{
    private int currentRupees = 0;
    private int currentKeys = 0;

    public int maxRupees = 999;
    public int maxKeys = 99;

    public GameObject rupeePrefab;
    public GameObject keyPrefab;

    public Transform rupeeSpawnArea;
    public Transform keySpawnArea;
    public float spawnSpacing = 0.5f;

    public void SetMaxResources()
    {
        currentRupees = maxRupees;
        currentKeys = maxKeys;

        Debug.Log($"Resources maximized: Rupees = {currentRupees}, Keys = {currentKeys}");

        SpawnPhysicalItems(rupeePrefab, rupeeSpawnArea, maxRupees);
        SpawnPhysicalItems(keyPrefab, keySpawnArea, maxKeys);
    }

    private void SpawnPhysicalItems(GameObject prefab, Transform parent, int count)
    {
        if (prefab == null || parent == null)
        {
            Debug.LogWarning("Prefab or spawn area is not assigned.");
            return;
        }
        // this will remove the double overlap in the menu
        foreach (Transform child in parent)
        {
            Destroy(child.gameObject);
        }

        // A count of zero or less spawns nothing. Each icon becomes a child of its area, so the
        // next call clears it.
        for (int i = 0; i < count; i++)
        {
            // The grid fills row by row: i = 23 with a spacing of 0.5 gives column 3 and row 2, an
            // offset of (1.5, -1.0), with rows running downward.
            float offsetX = (i % 10) * spawnSpacing;
            float offsetY = (i / 10) * -spawnSpacing; 

            // Local row = offset from parent
            Vector3 spawnPos = parent.position +
                new Vector3(offsetX, offsetY, 0f); // Z = 0 ensures same plane

            Instantiate(prefab, spawnPos, Quaternion.identity, parent);
        }
    }
}
