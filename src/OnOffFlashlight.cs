/*
 * Each F press toggles the flashlight objects; lit sets the Baby and Mom enemies' yaklasmaMesafesi
 * to 18 and 16, unlit sets 9 and 7 when "Darker" is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnOffFlashlight : MonoBehaviour
{
	public bool isOpened = true;

	public GameObject FlashlightOff;

	public GameObject FlashlightOn;

	public GameObject Flashlight;

	public GameObject Mom;

	public GameObject Baby;

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.F))
		{
			if (isOpened)
			{
				FlashlightOff.SetActive(true);
				Flashlight.SetActive(false);
				FlashlightOn.SetActive(false);
				isOpened = false;
				// "Darker" defaults to 1 when unset; any other value keeps both enemies' previous
				// values.
				if (PlayerPrefs.GetInt("Darker", 1) == 1)
				{
					Baby.GetComponent<EnemyAIBaby>().yaklasmaMesafesi = 9f;

					Mom.GetComponent<EnemyAIMom>().yaklasmaMesafesi = 7f;
					return;
				}
			}
			else
			{
				FlashlightOff.SetActive(false);
				Flashlight.SetActive(true);
				FlashlightOn.SetActive(true);
				isOpened = true;
				
				// Applied on every switch-on, whatever "Darker" holds.
				Baby.GetComponent<EnemyAIBaby>().yaklasmaMesafesi = 18f;

				Mom.GetComponent<EnemyAIMom>().yaklasmaMesafesi = 16f;
			}
		}
	}
}
