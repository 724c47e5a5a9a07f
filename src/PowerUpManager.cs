using UnityEngine;

public enum PowerUpTypes { DoubleCoin, CoinMagnet, Invincibility, SpeedIncrease, JetPack, None }

// The run's power-ups (runner kit): the one in use, and the special ones (hoverboard, head starts).
public class PowerUpManager : MonoBehaviour
{
    public static PowerUpManager instance;

    [HideInInspector]
    public PowerUpTypes activePowerUp = PowerUpTypes.None;
    [HideInInspector]
    public bool specialPowerUpActive;

    void Awake()
    {
        instance = this;
    }

    public void StopPowerUps()
    {
        activePowerUp = PowerUpTypes.None;
    }

    public void StopSpecialPowerUps()
    {
        specialPowerUpActive = false;
    }
}
