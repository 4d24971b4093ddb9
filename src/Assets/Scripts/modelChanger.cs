/*
 * Shows one entry of the serialized model array at a time and steps forward or backward through
 * them with wraparound. It copies the shown entry's name, tier and stats into UI texts and
 * optional sliders. The private counter is the shared state: every step hides the current mesh,
 * moves the counter, then shows the new one. In scene 0, entries whose PlayerPrefs key (their
 * name) is 0 show a buy button and price, and buying charges through the transactionManager on the
 * same GameObject.
 */
using UnityEngine;

[System.Serializable]
public class model
{
	public string name;
	public string tier;
	public GameObject mesh;
	public int price;
	public float speed;
	public float power;
	public float health;
}

public class modelChanger : MonoBehaviour {

	public model[] m;
	public circularBehavior cb;
	public UnityEngine.UI.Text naam;
	public UnityEngine.UI.Text level;
	public GameObject buybutton;
	public GameObject sound;
	public UnityEngine.UI.Text price;
	public UnityEngine.UI.Slider powerSlider;
	public UnityEngine.UI.Slider healthSlider;
	public UnityEngine.UI.Slider speedSlider;

	/// <summary>
	/// Index of the entry currently shown; it stays within 0..m.Length-1 while m is not empty.
	/// </summary>
	int counter = 0;



	// Use this for initialization
	void Start () {
		// All meshes are hidden first so that only the entry at counter ends up visible.
		for (int i = 0; i < m.Length; i++)
		m[i].mesh.SetActive(false);

		m[counter].mesh.SetActive(true);
		naam.text = m[counter].name;
		level.text = m[counter].tier.ToString();
		// The sliders are optional, but only powerSlider is checked, so the health and speed
		// sliders must be assigned whenever it is.
		if (powerSlider)
		{
			powerSlider.value = m[counter].power;
			healthSlider.value = m[counter].health;
			speedSlider.value = m[counter].speed;
		}
		
		// Ownership and the buy button only matter in scene 0; in any other scene the sound object
		// follows the "Sound" preference, where the default 1 means on.
		if (Application.loadedLevel == 0){
			PlayerPrefs.SetInt(m[counter].name,1);
			if (PlayerPrefs.GetInt(m[counter].name, 0) == 0)
			{
				buybutton.SetActive(true);
				price.text = "Price: "+ m[counter].price;
			}
			else
				buybutton.SetActive(false);
		}
		else if (PlayerPrefs.GetInt("Sound", 1) == 1)
			sound.SetActive(true);
		else
			sound.SetActive(false);
	}
	
	public void switcher()
	{	
		m[counter].mesh.SetActive(false);
		counter++;
		// Wraps past the last entry: with 3 entries, counter goes from 2 to 3 and is reset to 0.
		if (counter == m.Length)
			counter = 0;
		
		m[counter].mesh.SetActive(true);
		naam.text = m[counter].name;
		level.text = m[counter].tier.ToString();


		if (powerSlider)
		{
			powerSlider.value = m[counter].power;
			healthSlider.value = m[counter].health;
			speedSlider.value = m[counter].speed;
		}

		if (Application.loadedLevel == 0){
			// An entry counts as owned when the PlayerPrefs key named after it is non-zero, so
			// entry names must be unique.
			if (PlayerPrefs.GetInt(m[counter].name, 0) == 0)
			{
				buybutton.SetActive(true);
				price.text = "Price: "+ m[counter].price;
			}
			else
				buybutton.SetActive(false);
		}
	}

	public void nswitcher()
	{	
		m[counter].mesh.SetActive(false);
		counter--;
		// Wraps below the first entry: with 3 entries, counter goes from 0 to -1 and becomes 2.
		if (counter == -1)
			counter = m.Length-1;
		
		m[counter].mesh.SetActive(true);
		naam.text = m[counter].name;
		level.text = m[counter].tier.ToString();

		if (powerSlider)
		{
			powerSlider.value = m[counter].power;
			healthSlider.value = m[counter].health;
			speedSlider.value = m[counter].speed;
		}

		if (Application.loadedLevel == 0){
			if (PlayerPrefs.GetInt(m[counter].name, 0) == 0)
			{
				buybutton.SetActive(true);
				price.text = "Price: "+ m[counter].price;
			}
			else
				buybutton.SetActive(false);
		}
	}

	public void buy()
	{
		// transact only deducts the price when enough money is held, and the entry is marked owned
		// only when it succeeds.
		if (GetComponent<transactionManager>().transact(m[counter].price))
		{
			PlayerPrefs.SetInt (m[counter].name, 1);
			buybutton.SetActive(false);
		}
	}
	public void close()	{
		Application.LoadLevel(0);
	}

    public void zoomIn()
    {
        cb.ZoomIn(0.5f);
    }

    public void zoomOut()
    {
        cb.ZoomOut(0.5f);
    }
}
