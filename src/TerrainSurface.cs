using UnityEngine;

/// <summary>
/// Reads the terrain textures at a world position.
/// </summary>
public class TerrainSurface : MonoBehaviour {

    /// <summary>
    /// Gets the texture mix from the terrain.
    /// </summary>
    /// <param name="worldPos">World position.</param>
    /// <returns>The texture mix.</returns>
    public static float[] GetTextureMix(Vector3 worldPos) {

        // Active terrain.
        Terrain terrain = Terrain.activeTerrain;
        // Terrain data.
        TerrainData data = terrain.terrainData;
        Vector3 terPosition = terrain.transform.position;
        // Offset from the terrain corner divided by terrain size gives 0..1, scaled to the
        // alphamap resolution; e.g. 250 units into a 1000-wide terrain with a 512 map gives cell
        // 128.
        int mapX = (int)(((worldPos.x - terPosition.x) / data.size.x) * data.alphamapWidth);
        int mapZ = (int)(((worldPos.z - terPosition.z) / data.size.z) * data.alphamapHeight);
        float[,,] splatmapData = data.GetAlphamaps(mapX, mapZ, 1, 1);
        // The third dimension holds one weight per terrain layer.
        float[] cellMix = new float[splatmapData.GetUpperBound(2) + 1];

        // Looping cell mix.
        for (int n = 0; n < cellMix.Length; n++) {
            cellMix[n] = splatmapData[0, 0, n];
        }

        // Returning cell mix.
        return cellMix;

    }

    /// <summary>
    /// Gets the main texture from the terrain.
    /// </summary>
    /// <param name="worldPos">World position.</param>
    /// <returns>The main texture.</returns>
    public static int GetMainTexture(Vector3 worldPos) {
        // returns the zero-based index of the most dominant texture
        // on the main terrain at this world position.
        float[] mix = GetTextureMix(worldPos);
        // Ties keep the lower index, and if every weight is zero, index 0 is returned.
        float maxMix = 0;
        int maxIndex = 0;

        // Loop through each mix value and find the maximum.
        for (int n = 0; n < mix.Length; n++) {

            if (mix[n] > maxMix) {
                maxIndex = n;
                maxMix = mix[n];
            }
        }

        return maxIndex;
    }

}
