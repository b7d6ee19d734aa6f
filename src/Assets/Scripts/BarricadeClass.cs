/*
 * Holds the barricade's health, maximum health and armor, takes armor-scaled damage and ends the
 * game through the GameManager once health reaches zero.
 */
using UnityEngine;

public class BarricadeClass : MonoBehaviour {
	public float health, maxHealth, armor;
	public bool wired;

	public GameObject gameManager;

	/// <summary>
	/// Damage lost is dmg divided by armor, times ten, so 20 damage against armor 5 removes 40
	/// health; every hit at or below zero calls GameOver again.
	/// </summary>
	public void Damage(float dmg)
	{
		health -= ((dmg / armor) * 10);
		if (health <= 0)
		{
			gameManager.GetComponent<GameManager> ().GameOver ("Barikatın yıkıldı!");
		}
	}

	/// <summary>
	/// An unrecognised tur changes nothing, and health is not capped at maxHealth.
	/// </summary>
	public void Upgrade(string tur, float miktar){
		switch (tur) {
		case "armor":
			armor += miktar;
			break;
		case "maxHealth":
			maxHealth += miktar;
			break;
		case "health":
			health += miktar;
			break;
		}
	}
}
