// Stand-in for the Unity engine's components and assets that the scripts use: sound, particles,
// renderers and materials, blank textures and sprites, cameras, box colliders and terrain.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f, minDistance = 1f, spatialBlend;
        public AudioClip clip;
        public bool loop, isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
        bool ownMaterial;

        // Reading it gives this renderer its own copy of the material.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                    sharedMaterial = new Material(sharedMaterial);
                ownMaterial = true;
                return sharedMaterial;
            }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }

        public Material(string name) { this.name = name; }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;

        public static Terrain activeTerrain { get { return FindObjectOfType<Terrain>(); } }
    }

    // Alphamaps are indexed [y, x, layer], as in Unity.
    public class TerrainData : Object
    {
        public Vector3 size;
        float[,,] alphamaps = new float[1, 1, 1];

        public int alphamapResolution
        {
            get { return alphamapWidth; }
            set { alphamaps = new float[value, value, alphamaps.GetLength(2)]; }
        }
        public int alphamapWidth { get { return alphamaps.GetLength(1); } }
        public int alphamapHeight { get { return alphamaps.GetLength(0); } }

        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            float[,,] map = new float[height, width, alphamaps.GetLength(2)];
            for (int i = 0; i < height; i++)
                for (int j = 0; j < width; j++)
                    for (int k = 0; k < map.GetLength(2); k++)
                        map[i, j, k] = alphamaps[y + i, x + j, k];
            return map;
        }

        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            if (map.GetLength(2) != alphamaps.GetLength(2))
                alphamaps = new float[alphamapHeight, alphamapWidth, map.GetLength(2)];
            for (int i = 0; i < map.GetLength(0); i++)
                for (int j = 0; j < map.GetLength(1); j++)
                    for (int k = 0; k < map.GetLength(2); k++)
                        alphamaps[y + i, x + j, k] = map[i, j, k];
        }
    }
}
