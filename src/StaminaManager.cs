using UnityEngine;

/// <summary>
/// The energy that a level that is not free costs; saved in PlayerPrefs. An owner of
/// "eternal_energy" always has some and spends none.
/// </summary>
public class StaminaManager : Manager<StaminaManager> {
	private const string SAVE_ID = "stamina";

	public delegate void StaminaEvent (int stamina);

	public event StaminaEvent onStaminaChange;

	public int maxStamina = 5;

	public int Stamina {
		get {
			// A new player starts full.
			return PlayerPrefs.GetInt(SAVE_ID, maxStamina);
		}
		private set {
			PlayerPrefs.SetInt(SAVE_ID, value);
			PlayerPrefs.Save();
			if (onStaminaChange != null) {
				onStaminaChange(value);
			}
		}
	}

	private bool isEternal () {
		return ShopManager.script.system.owns("eternal_energy");
	}

	public bool IsFull () {
		return Stamina >= maxStamina;
	}

	public bool IsUnderPercent (float percent) {
		return GetStamninaRatio() < percent;
	}

	public float GetStamninaRatio () {
		return (float)Stamina / maxStamina;
	}

	public bool HasStamina (int amount) {
		return isEternal() || Stamina >= amount;
	}

	/// <summary>
	/// force and from are where the lightnings fly, which only the art shows.
	/// </summary>
	public void useStamina (Vector2 force, int amount) {
		if (isEternal()) {
			return;
		}

		Stamina = Mathf.Max(0, Stamina - amount);
	}

	public void giveStamina (Vector3 from, int amount, bool aboveMax) {
		Stamina = aboveMax ? Stamina + amount : Mathf.Max(Stamina, Mathf.Min(maxStamina, Stamina + amount));
	}

	public void refillStamina (Vector2 from) {
		Stamina = Mathf.Max(Stamina, maxStamina);
	}
}
