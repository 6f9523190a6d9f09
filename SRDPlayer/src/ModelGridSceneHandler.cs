using UnityEngine;
using UnityEngine.UI;

public class ModelGridSceneHandler : ModelSceneHandler
{
    /// <summary>
    /// 이 bool 변수는 씬을 로드할때 이 스크립트의 모든 이벤트리스너 핸들러 함수를 동작하는데 쓰인다.
    /// 그러나 행렬로 배치하는 객체가 늘어났을 때 로딩하는데 시간이 너무 많이 잡아먹히는 문제가 발생하여, 아예 스크립트의 OnEnable()과 Awake()함수 자체를
    /// 비활성화 하여 씬을 로딩하는 과정에서 이벤트 리스너가 시간을 잡아먹지 않고 가볍게 동작할수 있게끔 설정한다.
    /// </summary>
    public bool overLoadThreshold;

    protected override void Awake()
    {
    }

    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
    }
}
