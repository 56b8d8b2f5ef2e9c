/*
 * Draws a time chart for one figure on a canvas rendered by the main camera. Inicializa reads the
 * sampled positions or velocities from a Propriedades and sizes both axes so their zero lines fall
 * in the right place for the data's range. It then spawns labelled tick points along each axis,
 * and each pair of ticks becomes an intersection marker and one vertex of a LineRenderer, joined
 * in sample order. The scales and axis positions must be set before any point is created.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Graphics : MonoBehaviour
{

    public Transform lineContainer;
    public Transform pontoPrefab;
    public Transform intersectionPrefab;
    public Transform horizontal;
    public Transform intersections;
    public Transform horizontalLine;
    public Transform vertical;
    public Transform origem;
    public Transform container;
    public Text horizontalLabel;
    public Text verticalLabel;
    public Text titulo;

    [SerializeField]
    public Transform legenda;

    /// <summary>
    /// Pixels per data unit on each axis, set while the axes are placed and read by CreatePoint.
    /// </summary>
    private float horizontalScale;
    private float verticalScale;
    private float horizontalSize;
    private float verticalSize;
    private LineRenderer line;
    private int dicSize;
    private int div;
    /// <summary>
    /// Ticks are added in pairs, one pair per kept sample, so index i in both lists is the same
    /// sample; CreateIntersections depends on the counts matching.
    /// </summary>
    private List<Transform> pontosV = new List<Transform>();
    private List<Transform> pontosH = new List<Transform>();
    private List<Vector3> pointsList = new List<Vector3>();
    private string tipoGrafico = POSICOES;
    private Propriedades propriedades;

    public const string POSICOES = "posicoes";
    public const string VELOCIDADE = "velocidade";

    void Start()
    {

        Canvas c = transform.GetComponent<Canvas>();
        c.renderMode = RenderMode.ScreenSpaceCamera;
        c.worldCamera = Camera.main;

    }


    public void Inicializa(string tipo, Propriedades p, string nome)
    {
        this.propriedades = p;

        this.titulo.text = nome;

        this.tipoGrafico = tipo;

        line = horizontalLine.GetComponent<LineRenderer>();
        line.positionCount = 0;
        line.startWidth = 0.05f;
        line.endWidth = 0.05f;

        // Axes come first: this sets both scales and moves the vertical axis, which CreatePoint
        // reads, and DefineOriginPosition needs both axes already placed.
        BuildSimpleGraph();

        DefineOriginPosition();

        if (tipoGrafico == Graphics.POSICOES)
        {
            CreatePositionsGraphic();
        }
        else
        {
            CreateVelocityGraphic();
        }

        CreateIntersections(tipoGrafico);

        foreach (Transform t in legenda)
        {
            t.gameObject.SetActive(false);
        }

    }

    private void DefineOriginPosition()
    {
        this.origem.localPosition = new Vector3(this.vertical.localPosition.x, this.horizontal.localPosition.y, this.horizontal.localPosition.z);
    }

    private void BuildSimpleGraph()
    {

        // The time range always comes from the position keys, even for a velocity chart, with
        // First and Last taken as its ends.
        var first = this.propriedades.posicoes.First();
        var last = this.propriedades.posicoes.Last();

        PosicioneVerticalLine(first.Key, last.Key);
        PosicioneHorizontalLine();
    }

    private void PosicioneHorizontalLine()
    {

        float first = 0;
        float last = 0;

        if (this.tipoGrafico == Graphics.POSICOES)
        {
            first = this.propriedades.posicoes.First().Value;
            last = this.propriedades.posicoes.Last().Value;
        }
        else
        {
            first = this.propriedades.velocidades.First().Value;
            last = this.propriedades.velocidades.Last().Value;
        }


        float sum = GetSoma(first, last);

        this.verticalSize = vertical.GetComponent<RectTransform>().rect.height;

        // If both ends are zero, every value lies on the time axis.
        this.verticalScale = sum == 0 ? 0 : verticalSize / sum;


        var defaultMin = -(this.verticalSize / 2f);
        var defaultMax = this.verticalSize / 2f;

        Vector3 position = this.horizontal.localPosition;

        // Worked case: height 200, first -2 and last 6 give sum 8 and scale 25. The mixed-sign
        // branch picks defaultMin + 2·25 = -50, which leaves 150 pixels above the axis for the
        // value 6.
        if (first >= 0 && last >= 0)
        {
            position.y = -(this.verticalSize / 2f) + 12f;
        }
        else if (first < 0 && last < 0)
        {
            position.y = (this.verticalSize / 2f) + 12f;
        }
        else if (first < 0)
        {
            position.y = (Mathf.Abs(first) > Mathf.Abs(last)) ? defaultMax - (Mathf.Abs(last) * this.verticalScale) : defaultMin + (Mathf.Abs(first) * this.verticalScale);

        }
        else
        {
            position.y = (Mathf.Abs(first) > Mathf.Abs(last)) ? defaultMin + (Mathf.Abs(last) * verticalScale) : defaultMax - (Mathf.Abs(first) * verticalScale);
        }

        this.horizontal.localPosition = position;
        // The markers and the line container move with the time axis, so their children share its
        // origin.
        this.intersections.localPosition = position;
        this.lineContainer.localPosition = position;
    }

    private void PosicioneVerticalLine(float first, float last)
    {

        float sum = GetSoma(first, last);

        this.horizontalSize = container.GetComponent<RectTransform>().rect.width;

        // Example: times 0 to 20 in a 400-wide container give sum 20 and 20 pixels per second.
        this.horizontalScale = horizontalSize / sum;

        var defaultMin = -(this.horizontalSize / 2f);
        var defaultMax = this.horizontalSize / 2f;

        Vector3 position = vertical.localPosition;

        if (first > 0 && last > 0)
        {
            position.x = -(this.horizontalSize / 2f);
        }
        else if (first < 0 && last < 0)
        {
            position.x = this.horizontalSize / 2f;
        }
        else if (first <= 0)
        {
            position.x = (Mathf.Abs(first) > Mathf.Abs(last)) ? defaultMax - (Mathf.Abs(last) * this.horizontalScale) : defaultMin + (Mathf.Abs(first) * this.horizontalScale);

        }
        else
        {
            position.x = (Mathf.Abs(first) > Mathf.Abs(last)) ? defaultMin + (Mathf.Abs(last) * horizontalScale) : defaultMax - (Mathf.Abs(first) * horizontalScale);
        }

        vertical.localPosition = position;
    }

    /// <summary>
    /// Returns the span the data covers, counting zero. Same signs give the larger magnitude (2 and
    /// 6 give 6), and opposite signs give the distance between the ends (-3 and 5 give 8).
    /// </summary>
    private float GetSoma(float first, float last)
    {
        float sum = Mathf.Max(Mathf.Abs(first), Mathf.Abs(last));

        if ((first < 0 && last > 0) || (first > 0 && last < 0))
        {
            sum = last > first ? last - first : first - last;
        }

        return sum;
    }

    public void CreatePositionsGraphic()
    {

        this.horizontalLabel.text = "t";
        this.verticalLabel.text = "S";

        dicSize = propriedades.posicoes.Count;
        // With ten or more samples, about five evenly spaced ticks are kept. For example, 23
        // samples give div 4, which keeps indices 0, 4, 8, 12, 16 and 20 plus the last index 22:
        // seven ticks.
        div = dicSize >= 10 ? Mathf.FloorToInt(dicSize / 5) : 1;
        int i = 0;

        foreach (var item in propriedades.posicoes)
        {
            if (i % div == 0 || i == dicSize - 1)
            {
                this.pontosV.Add(CreatePoint(item.Value, "vertical", "position"));
                this.pontosH.Add(CreatePoint(item.Key, "horizontal", "position"));
            }

            i++;
        }


    }

    public void CreateVelocityGraphic()
    {

        this.horizontalLabel.text = "t";
        this.verticalLabel.text = "v";

        dicSize = propriedades.velocidades.Count;
        div = dicSize >= 10 ? Mathf.FloorToInt(dicSize / 5) : 1;
        int i = 0;

        foreach (var item in propriedades.velocidades)
        {
            if (i % div == 0 || i == dicSize - 1)
            {
                // Here value ticks go into pontosH and time ticks into pontosV, the reverse of the
                // position chart. CreateIntersections swaps the lists back for non-position types,
                // so x still comes from time and y from value.
                this.pontosH.Add(CreatePoint(item.Value, "vertical", "velocity"));
                this.pontosV.Add(CreatePoint(item.Key, "horizontal", "velocity"));
            }

            i++;
        }
    }

    private Transform CreatePoint(float value, string type, string graphic)
    {
        // Ticks are children of the horizontal axis, so their local coordinates are measured from
        // it; horizontal ticks keep the prefab's y and move only in x.
        Transform c = Instantiate(this.pontoPrefab, this.horizontal);
        c.name = "Ponto" + value;
        c.GetComponentInChildren<Text>().text = string.Empty + value;

        Vector3 position = c.localPosition;


        if (type == "horizontal")
        {

            position.x = vertical.localPosition.x + horizontalScale * value;
        }
        else
        {
            position.x = vertical.localPosition.x;
            position.y = vertical.localPosition.y + 12.5f + verticalScale * value;
        }

        c.localPosition = position;

        return c;
    }

    private void CreateIntersections(string type = POSICOES)
    {

        for (int i = 0; i < pontosH.Count; i++)
        {
            Transform inter = Instantiate(this.intersectionPrefab, this.intersections);
            inter.name = "Instersection";

            Vector3 position;

            if (type == POSICOES)
            {
                // Pairs the x of the i-th time tick with the y of the i-th value tick.
                position = new Vector3(pontosH[i].localPosition.x, pontosV[i].localPosition.y, pontosV[i].localPosition.z);
            }
            else
            {
                position = new Vector3(pontosV[i].localPosition.x, pontosH[i].localPosition.y, pontosH[i].localPosition.z);
            }

            inter.localPosition = position;

            this.pointsList.Add(position);

            // The line grows by one vertex per marker, so its vertices follow the order in which
            // the ticks were created.
            line.positionCount = pointsList.Count;
            line.SetPosition(pointsList.Count - 1, position);
        }
    }
}
