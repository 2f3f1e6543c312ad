/*
 * Exercises three pieces outside the race flow: the Test scene with two cars and a chasing camera,
 * RCCCreateAudioSource.NewAudioSource, and the TerrainSurface lookups on a terrain alphamap. The
 * constructor calls Start before each test, and Do advances simulated time.
 */
using UnityEngine;
using Xunit;
using static Game;

public class OtherTests
{
    public OtherTests() { Start(); }

    [Fact]
    public void TestSceneDrivesTwoCarsWithTheCameraOnTheFirst()
    {
        Do("load Test", "wait 2");
        Transform first = Find("TestCar0(Clone)").transform;
        Assert.True(first.position.z > 5f);
        Assert.True(Find("TestCar1(Clone)").GetComponent<RCCCarControllerV2>().speed > 0f);
        // The camera is expected to sit 6 units behind the first car along z, compared to 3
        // decimal places.
        Assert.Equal(first.position.z - 6f, Find("MainCamera").transform.position.z, 3);
    }

    [Fact]
    public void NewAudioSourceIsAChildThatGoesAfterItsClip()
    {
        GameObject car = new GameObject("car");
        car.transform.position = new Vector3(1f, 2f, 3f);
        // 22050 samples at 44100 Hz make a half-second clip, so the source should still exist at
        // 0.4 s and be destroyed by 0.6 s; a destroyed Unity object converts to false.
        AudioClip clip = AudioClip.Create("horn", 22050, 1, 44100, false);
        AudioSource source = RCCCreateAudioSource.NewAudioSource(car, "Horn", 5f, 0.7f, clip, true, true, true);
        Assert.Equal("Horn", source.name);
        Assert.Same(car.transform, source.transform.parent);
        Assert.Equal(car.transform.position, source.transform.position);
        Assert.True(source.isPlaying && source.loop && source.spatialBlend == 1f && source.minDistance == 5f && source.volume == 0.7f);
        Do("wait 0.4");
        Assert.True(source);
        Do("wait 0.2");
        Assert.False(source);
        // With no clip and no autoplay, the source is expected to be removed after a single frame,
        // leaving the car with no children.
        AudioSource silent = RCCCreateAudioSource.NewAudioSource(car, "Silent", 1f, 1f, null, false, false, true);
        Assert.False(silent.isPlaying);
        Engine.Frame();
        Assert.False(silent);
        Assert.Equal(0, car.transform.childCount);
    }

    [Fact]
    public void TerrainMixAndMainTextureAtAWorldPosition()
    {
        Terrain terrain = new GameObject("terrain").AddComponent<Terrain>();
        terrain.transform.position = new Vector3(100f, 0f, 100f);
        terrain.terrainData = new TerrainData { size = new Vector3(400f, 10f, 400f), alphamapResolution = 4 };
        float[,,] map = new float[4, 4, 3];
        map[2, 1, 0] = 0.2f; map[2, 1, 1] = 0.5f; map[2, 1, 2] = 0.3f;
        map[0, 0, 1] = 0.4f; map[0, 0, 2] = 0.4f;
        terrain.terrainData.SetAlphamaps(0, 0, map);
        // The terrain starts at x and z 100 and is 400 wide with a 4-cell alphamap, so each cell
        // spans 100 units; offsets 150 and 250 fall in column 1 and row 2, which is map[2, 1].
        Vector3 cell = new Vector3(100f + 150f, 0f, 100f + 250f);
        Assert.Equal(new[] { 0.2f, 0.5f, 0.3f }, TerrainSurface.GetTextureMix(cell));
        Assert.Equal(1, TerrainSurface.GetMainTexture(cell));
        // Offset 10 lands in cell [0, 0], where layers 1 and 2 tie at 0.4; the expected answer 1
        // means the lower layer wins a tie.
        Assert.Equal(1, TerrainSurface.GetMainTexture(new Vector3(110f, 0f, 110f)));
        // Offset 290 lands in cell [2, 2], which holds only zeros, so layer 0 is expected.
        Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(390f, 0f, 390f)));
    }
}
