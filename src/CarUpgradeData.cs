using UnityEngine;

//script to make the data of car upgrades easyer o understand
public class CarUpgradeData : MonoBehaviour
{
    public int carIndex;
    public float[] AcclerationUpgrades;
    public float[] TopSpeedUpgrades;
    public float[] HandlingUpgrades;
    public float[] NitroUpgrades;

    void Start()
    {

    }

    void Update()
    {

    }
}
