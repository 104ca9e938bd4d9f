using UnityEngine;

public class PlayerInputRouter : MonoBehaviour
{
    public CoinControllerX coin;
    public PressurePlateGate currentPlate; // assigned by non-gate trigger
    

    void Start()
    {
        coin = GetComponent<CoinControllerX>();
    }

    void Update()
    {
		if (Input.GetKeyDown(KeyCode.F))
		{
			// If on a gate, prioritize the gate interaction
			if (currentPlate != null && currentPlate.TryActivate(coin))
				return;

			// otherwise fall back to normal flip logic
			coin.RequestFlipToggle();
		}
    }
}
