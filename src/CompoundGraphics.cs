/*
 * Draws a time graph of positions or velocities on a UI panel from a list of Propriedades series,
 * each a dictionary keyed by time. Inicializa sizes the axes from the data, putting the vertical
 * axis at time zero and the horizontal axis at value zero, then creates tick marks for a sample of
 * each series. Each pair of ticks gets a marker where they cross, and the first three series have
 * their markers joined by one LineRenderer each. Axis positions and scales are kept in fields that
 * CreatePoint reads, so the axis steps must run before any point is made.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class CompoundGraphics : MonoBehaviour {
	
	private List<Propriedades> propriedades = new List<Propriedades>();
	private string tipoGrafico;
	/// <summary>
	/// Paired tick marks of the series being built, filled together so that one index joins a time
	/// with its value; in the positions graph pontosH holds times and pontosV values.
	/// </summary>
	private List<Transform> pontosH = new List<Transform>(), pontosV = new List<Transform>();
	private float firstPoint, lastPoint, horizontalScale, verticalScale, horizontalSize, verticalSize;
	public LineRenderer[] lines;
	private List<Vector3> pointsList = new List<Vector3>();
	/// <summary>
	/// Smallest and largest endpoint value over all series, from GetVerticalRange; the vertical
	/// scale is built from it.
	/// </summary>
	private float[] range = new float[2];
	private int dicSize, div;
	public Transform lineContainer, pontoPrefab, intersectionPrefab, horizontal, intersections, horizontalLine, vertical, origem, container;
	public Text horizontalLabel, verticalLabel;
	[SerializeField]
	public Transform legenda;
	public const string POSICOES = "posicoes", VELOCIDADE = "velocidade";

	void Start () {}

	public void Inicializa (string tipo, List<Propriedades> p) {
		propriedades = p;
		tipoGrafico = tipo;
		foreach (LineRenderer line in lines) {
			line.positionCount = 0;
			line.startWidth = 0.05f;
			line.endWidth = 0.05f;
		}
		// Must come before the axis steps, because the horizontal axis reads the value range
		// through GetSmaller and GetLarger.
		range = GetVerticalRange();
		PosicioneVerticalLine();
		PosicioneHorizontalLine();
		// Needs both axes placed: the origin takes the vertical axis x and the horizontal axis y.
		DefineOriginPosition();
		
		if (tipoGrafico == POSICOES) {
			CreatePositionsGraphic();
		} else {
			CreateVelocityGraphic();
		}

		// Shows one legend entry per child of the simulation's M and hides the rest, so legenda
		// needs at least that many children.
		int childCount = Core.simulacao.GetComponent<Simulacao>().M.childCount;
		foreach (Transform child in legenda) {
			child.gameObject.SetActive(false);
		}

		for (int i = 0; i < childCount; i++) {
			legenda.GetChild(i).gameObject.SetActive(true);
		}
	}

	private void DefineOriginPosition () {
		origem.localPosition = new Vector3(vertical.localPosition.x, horizontal.localPosition.y, horizontal.localPosition.z);
	}

	private void PosicioneHorizontalLine () {
		float larger = GetLarger("value"),
			  smaller = GetSmaller("value"),
			  total = GetSoma(smaller, larger);
		
		verticalSize = vertical.GetComponent<RectTransform>().rect.height;
		// Pixels per unit of value. A zero span gives scale 0, so every value tick sits 12.5 above
		// the axis.
		verticalScale = total == 0f ? 0f : verticalSize / total;
		float bottom = -(verticalSize / 2f), top = (verticalSize / 2f);
		Vector3 v = horizontal.localPosition;
		if (smaller >= 0f && larger >= 0f) {
			v.y = -(verticalSize / 2f) + 12f;
		} else if (smaller < 0f && larger < 0f) {
			v.y = (verticalSize / 2f) + 12f;
		} else if (smaller < 0f) {
			v.y = Mathf.Abs(smaller) > Mathf.Abs(larger) ? top - (Mathf.Abs(larger) * verticalScale) : bottom + (Mathf.Abs(smaller) * verticalScale);
		} else {
			v.y = Mathf.Abs(smaller) > Mathf.Abs(larger) ? bottom + (Mathf.Abs(larger) * verticalScale) : top - (Mathf.Abs(smaller) * verticalScale);
		}

		print(smaller + " - " + larger);

		horizontal.localPosition = v;
		intersections.localPosition = v;
		lineContainer.localPosition = v;
	}

	private void PosicioneVerticalLine () {
		// GetSmaller and GetLarger start from 0 for keys, so smaller is never above 0 and larger
		// never below 0.
		float larger = GetLarger("key"),
			  smaller = GetSmaller("key"),
			  total = GetSoma(smaller, larger);

		horizontalSize = container.GetComponent<RectTransform>().rect.width;
		// Pixels per unit of time. With times 0 to 10 and width 500, total is 10 and scale is 50;
		// smaller is 0, so the axis lands on firstPoint, the left edge at -250.
		horizontalScale = horizontalSize / total;
		firstPoint = -(horizontalSize / 2f);
		lastPoint = horizontalSize / 2f;

		Vector3 v = vertical.localPosition;
		if (smaller > 0f && larger > 0f) {
			v.x = -(horizontalSize / 2f);
		} else if (smaller < 0f && larger < 0f) {
			v.x = horizontalSize / 2f;
		} else if (smaller <= 0f) {
			v.x = Mathf.Abs(smaller) > Mathf.Abs(larger) ? lastPoint - (Mathf.Abs(larger) * horizontalScale) : firstPoint + (Mathf.Abs(smaller) * horizontalScale);
		} else {
			v.x = Mathf.Abs(smaller) > Mathf.Abs(larger) ? firstPoint + (Mathf.Abs(larger) * horizontalScale) : lastPoint - (Mathf.Abs(smaller) * horizontalScale);
		}

		vertical.localPosition = v;
	}

	/// <summary>
	/// Span covered by first and last: their distance when the signs differ, otherwise the larger
	/// absolute value measured from zero. For example, (-2, 6) gives 8 and (3, 7) gives 7.
	/// </summary>
	private float GetSoma (float first, float last) {
		float maior = Mathf.Max(Mathf.Abs(first), Mathf.Abs(last));
		if ((first < 0f && last > 0f) || (first > 0f && last < 0f)) {
			maior = last > first ? last - first : first - last;
		}
		return maior;
	}

	public void CreatePositionsGraphic () {
		horizontalLabel.text = "t";
		verticalLabel.text = "S";
		// The longest series sets the sampling step; div is never 0, since 10 or more entries give
		// at least 2.
		dicSize = GetLargeValueCount(true);
		// Series with 10 or more entries keep every (count/5)-th entry plus the last. For example,
		// 23 entries give div 4 and keep j 0,4,8,12,16,20,22. The step is taken from the longest
		// series, the last entry from each series.
		div = dicSize >= 10 ? (dicSize / 5) : 1;

		for (int i = 0; i < propriedades.Count; i++) {
			// Fresh lists for each series keep each series' ticks and line separate.
			pontosH = new List<Transform>();
			pontosV = new List<Transform>();
			int j = 0;
			foreach (KeyValuePair<float, float> pair in propriedades[i].posicoes) {
				if (j % div == 0 || j == propriedades[i].posicoes.Count - 1) {
					print("i: " + i + " # valor: " + pair.Key);
					pontosV.Add(CreatePoint(pair.Value, "vertical", "position"));
					pontosH.Add(CreatePoint(pair.Key, "horizontal", "position"));
				}
				j++;
			}
			pointsList = new List<Vector3>();
			if (i < 3) {
				CreateIntersections(i);
			}
		}
	}

	public void CreateVelocityGraphic () {
		horizontalLabel.text = "t";
		verticalLabel.text = "v";
		dicSize = GetLargeValueCount(false);	
		div = dicSize >= 10 ? (dicSize / 5) : 1;

		for (int i = 0; i < propriedades.Count; i++) {
			pontosH = new List<Transform>();
			pontosV = new List<Transform>();

			int j = 0;
			foreach (KeyValuePair<float, float> pair in propriedades[i].velocidades) {
				if (j % div == 0 || j == propriedades[i].velocidades.Count - 1) {
					// Here pontosH holds the value ticks and pontosV the time ticks, which is how
					// the velocity branch of CreateIntersections reads them.
					pontosH.Add(CreatePoint(pair.Value, "vertical", "velocity"));
					pontosV.Add(CreatePoint(pair.Key, "horizontal", "velocity"));
				}
				j++;
			}
			
			pointsList = new List<Vector3>();
			if (i < 3) {
				CreateIntersections(i);
			}
		}
	}

	private Transform CreatePoint (float value, string type, string graphic) {
		// Ticks are parented to the horizontal axis and labelled with their raw value.
		Transform t = Instantiate(pontoPrefab, horizontal);
		t.name = "Ponto" + value;
		t.GetComponentInChildren<Text>().text = string.Empty + value;
		Vector3 v = t.localPosition;
		if (type == "horizontal") {
			// Time ticks are offset from the vertical axis by time times horizontalScale; value
			// ticks sit on that axis, raised by value times verticalScale plus 12.5.
			v.x = vertical.localPosition.x + (horizontalScale * value);
		} else {
			v.x = vertical.localPosition.x;
			v.y = vertical.localPosition.y + 12.5f + (verticalScale * value);
		}
		t.localPosition = v;
		return t;
	}

	/// <summary>
	/// Places a marker where each time tick's x meets its value tick's y, then appends that point
	/// to the series' line, growing the line's point count by one each time.
	/// </summary>
	private void CreateIntersections (int index) {
		for (int i = 0; i < pontosH.Count; i++) {
			Transform t = Instantiate(intersectionPrefab, intersections);
			t.name = "Instersection";
			Vector3 n;
			if (tipoGrafico == POSICOES) {
				n = new Vector3(pontosH[i].localPosition.x, pontosV[i].localPosition.y, pontosV[i].localPosition.z);
			} else {
				n = new Vector3(pontosV[i].localPosition.x, pontosH[i].localPosition.y, pontosH[i].localPosition.z);
			}
			t.localPosition = n;
			if (index < 3) {
				pointsList.Add(n);
                lines[index].positionCount = pointsList.Count;
                lines[index].SetPosition(pointsList.Count - 1, n);
			}
		}
	}

	private float GetSmaller (string type) {
		float smaller = 0f;
		if (type == "key") {
			foreach (Propriedades p in propriedades) {
				// Reads only each series' first key, and because the scan starts at 0 the result
				// is never above 0.
				KeyValuePair<float, float> p2 = tipoGrafico == POSICOES ? p.posicoes.First() : p.velocidades.First();
				smaller = smaller > p2.Key ? p2.Key : smaller;
			}
		} else {
			// The value bounds come from range rather than from a scan of every entry.
			smaller = range[0];
		}
		return smaller;
	}

	private float GetLarger (string type) {
		float larger = 0f;
		if (type == "key") {
			foreach (Propriedades p in propriedades) {
				KeyValuePair<float, float> p2 = tipoGrafico == POSICOES ? p.posicoes.Last() : p.velocidades.Last();
				larger = larger < p2.Key ? p2.Key : larger;
			}	
		} else {
			larger = Mathf.Max(range[0], range[1]);
		}
		return larger;
	}

	/// <summary>
	/// Only the first and last value of each series count, and at least one series is needed.
	/// Series A from 0 to 5 and B from 2 to -3 give the sorted values -3, 0, 2, 5 and a range of -3
	/// to 5.
	/// </summary>
	private float[] GetVerticalRange () {
		float[] r = new float[2];
		List<float> valores = new List<float>();
		foreach (Propriedades p in propriedades) {
			if (tipoGrafico == POSICOES) {
				valores.Add(p.posicoes.First().Value);
				valores.Add(p.posicoes.Last().Value);
			} else {
				valores.Add(p.velocidades.First().Value);
				valores.Add(p.velocidades.Last().Value);
			}
		}
		valores.Sort();
		r[0] = valores[0];
		r[1] = valores[valores.Count - 1];
		return r;
	}

	/// <summary>
	/// Entry count of the longest positions or velocities series.
	/// </summary>
	private int GetLargeValueCount (bool pos) {
		int n = 0;

		if (pos) {
			foreach (Propriedades p in propriedades) {
				n = p.posicoes.Values.Count > n ? p.posicoes.Values.Count : n;
			}
		} else {
			foreach (Propriedades p in propriedades) {
				n = p.velocidades.Values.Count > n ? p.velocidades.Values.Count : n;
			}
		}

		return n;
	}
}
