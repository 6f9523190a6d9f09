/*
 * Checks two viewer parts directly, without scripted input. CamAutoPos's computed camera position
 * is tested against the frustum it was given, and ViewerDisplayParent is tested for diorama
 * selection wrap-around, switching between parent and child, and position and scale reset.
 */
using UnityEngine;
using Xunit;

[Collection("Host")]
public class ViewerTests
{
    /// <summary>
    /// Passes a rotation, half-angles of 30 and 45 degrees and near and far planes of 0.1 and 100,
    /// then checks every vertex against that frustum.
    /// </summary>
    [Fact]
    public void CamAutoPosSeesEveryVertexAndTouchesTheFrustum()
    {
        Quaternion rotation = Quaternion.Euler(20f, 35f, 0f);
        float halfVertical = 30f, halfHorizontal = 45f;
        Vector3[] vertices =
        {
            new Vector3(-1f, 0f, 2f), new Vector3(3f, 1f, 0f), new Vector3(0f, 2f, -1f), new Vector3(1f, -1f, 1f)
        };

        Vector3 camera = new CamAutoPos(rotation, halfVertical, halfHorizontal, 0.1f, 100f).getCamPos(vertices);

        // With a 45 degree half-angle, tanH is 1, so a vertex fits horizontally while |x| is at
        // most its depth z; tanV is about 0.577.
        float tanV = Mathf.Tan(halfVertical * Mathf.Deg2Rad), tanH = Mathf.Tan(halfHorizontal * Mathf.Deg2Rad);
        float tightest = float.MaxValue;
        foreach (Vector3 vertex in vertices)
        {
            // The inverse rotation turns the world offset into camera axes, with z pointing
            // forward.
            Vector3 local = Quaternion.Inverse(rotation) * (vertex - camera);
            Assert.True(local.z >= 0.1f - 1e-4f);
            Assert.True(Mathf.Abs(local.x) <= tanH * local.z + 1e-4f);
            Assert.True(Mathf.Abs(local.y) <= tanV * local.z + 1e-4f);
            tightest = Mathf.Min(tightest, tanH * local.z - Mathf.Abs(local.x), tanV * local.z - Mathf.Abs(local.y));
        }
        // A slack below 1e-3 on some side means at least one vertex touches the frustum, so the
        // camera is not just placed far enough back.
        Assert.True(tightest < 1e-3f);
    }

    [Fact]
    public void DioramaSelectionWrapsAndSwitchesBetweenParentAndChild()
    {
        Host.Reset();
        ViewerDisplayParent parent = new GameObject("ViewerDisplayParent").AddComponent<ViewerDisplayParent>();
        foreach (string name in new[] { "A", "B", "C" })
        {
            GameObject model = new GameObject(name);
            model.transform.SetParent(parent.transform);
            parent.ModelGameObjectList.Add(model);
        }

        parent.SelectVDChildInDiorama();
        Assert.False(parent.flag_SelectVDP);
        Assert.Equal("A", parent.SelectedGameObject);
        // Going back from index 0 must wrap to the last model.
        parent.SelectPrevModelInDiorama();
        Assert.Equal("C", parent.SelectedGameObject);
        // Going forward from the last model must wrap to index 0.
        parent.SelectNextModelInDiorama();
        Assert.Equal(0, parent.SelectedGameObjectIndex);

        parent.SelectVDParentInDiorama();
        Assert.True(parent.flag_SelectVDP);
        Assert.Equal("ViewerDisplayParent", parent.SelectedGameObject);

        parent.ClearModelsDataInDiorama();
        parent.SetModelInitData(Vector3.one * 2f, new Vector3(0f, 1f, 0f), Quaternion.identity);
        parent.ModelGameObjectList[0].transform.position = new Vector3(5f, 5f, 5f);
        // Reset must restore the position and scale stored by SetModelInitData, overriding the
        // move to (5, 5, 5).
        parent.ResetPositionAndScaleForDiorama(0);
        Assert.Equal(new Vector3(0f, 1f, 0f), parent.ModelGameObjectList[0].transform.position);
        Assert.Equal(Vector3.one * 2f, parent.ModelGameObjectList[0].transform.localScale);
    }
}
