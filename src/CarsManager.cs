using UnityEngine;

/// <summary>
/// Knows every car and which one is in use (C_CarID). Cars needs an entry for each of cars_specs.
/// </summary>
public class CarsManager : MonoBehaviour
{
	public int C_CarID;
	public CarSpecs[] cars_specs;
	public GameObject[] Cars;

	void OnEnable ()
	{
		ReadData ();
	}

	public void Dis_Cars ()
	{
		for (int i = 0; i < Cars.Length; i++) {
			Cars [i].SetActive (false);
		}
	}

	public void UpdateCar (int id)
	{
		C_CarID = id;
		PlayerPrefs.SetInt ("CurrentCar", C_CarID);
	}

	public void ReadData ()
	{
		C_CarID = PlayerPrefs.GetInt ("CurrentCar", C_CarID);
		for (int i = 0; i < cars_specs.Length; i++) {
			cars_specs [i].ReadData ();
		}
	}
}
