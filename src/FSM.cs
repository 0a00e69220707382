using System.Collections.Generic;

/// <summary>
/// FSM에서 각 상태 값을 관리하기 위한 클래스 
/// FSMMgr에서 State간 연결 및 state에 대한 정보 관리
/// </summary>
public class FSMState
{
    /// <summary>
    /// Capacity of the transition arrays; never below 1.
    /// </summary>
    public int m_iTransitionNum; // Max Transition 횟수
    private int[] m_piInputID; // Transition에 대한 Input 저장 배열
    private int[] m_piOutputStateID; // Transition에 대한 Output 저장 배열
    public int m_iStateID; // 현재 State 값. 특정 값 전달하거나 가지고 올 때 사용

    // State 생성
    // iStateID : 해당 State ID
    // iTransitionNum : Transition 연결 개수
    public FSMState(int iStateID, int iTransitionNum)
    {
        // Zero becomes 1 so the arrays always have a slot.
        if (0 == iTransitionNum)
            m_iTransitionNum = 1;
        else
            m_iTransitionNum = iTransitionNum;

        m_iStateID = iStateID;

        m_piInputID = new int[m_iTransitionNum];
        m_piOutputStateID = new int[m_iTransitionNum];
    }

    // TransitionNum을 통해서 순차적으로 List에 맨 마지막 빈 칸 찾아서 value 저장, 이미 있으면 stop
    // iInputState : 전달받은 State
    // iOutputState : 연결되있는 state(output)
    // 각 state별로 여러가지 condition 실행 후 Transition 발생하도록 set, 해당 값을 여기서 받음
    public void AddTransition(int iInputState, int iOutputState)
    {
        // sequeatial check
        int i = 0;
        // Output 0 marks an empty slot, so a transition whose output state is 0 cannot be stored
        // and would be overwritten later. When every slot is full the new transition is silently
        // dropped.
        for( i = 0; i < m_iTransitionNum; ++i)
        {
            if (m_piOutputStateID[i] == 0)
                break;
        }

        if(i < m_iTransitionNum)
        {
            m_piOutputStateID[i] = iOutputState;
            m_piInputID[i] = iInputState;
        }
    }

    // 마찬가지로, Value에서 Output value가 같으면 해당 index 찾아서 실행
    // 찾으면 FSMState에 있는 TransitionNum만큼 순차적으로 실행하면서 맨 마지막 value 가져옴
    // iOutputState : 연결되어 있는 state, 해당 값을 찾아서 Delete
    public void DeleteTransition( int iOutputState )
    {
        // find index with out put state
        int i = 0;
        for (i = 0; i < m_iTransitionNum; ++i)
        {
            if (m_piOutputStateID[i] == iOutputState)
                break;
        }

        // Unknown output state: nothing to remove.
        if(i >= m_iTransitionNum)
            return;

        m_piInputID[i] = 0;
        m_piOutputStateID[i] = 0;

        // sequence update!
        for (; i < m_iTransitionNum - 1; ++i)
        {
            if (m_piOutputStateID[i + 1] == 0)
                break;

            m_piInputID[i] = m_piInputID[i + 1];
            m_piOutputStateID[i] = m_piOutputStateID[i + 1];
        }

        // Clears the last slot reached, which held a copy of its neighbour after the shift.
        m_piInputID[i] = 0;
        m_piOutputStateID[i] = 0;
    }

    // 해당 State에 input이 들어왔을 때, output으로 연결되어있는 state ID를 주는것
    public int GetOutPut(int iInputState)
    {
        // Unmatched input leaves the state unchanged.
        int iOutputState = m_iStateID;      // 초기화

        for (int i = 0; i < m_iTransitionNum; ++i)
        {
            // Input ID 0 ends the search, so 0 cannot be used as an input.
            if (m_piInputID[i] == 0)            // Input 없으면
                break;

            if (m_piInputID[i] == iInputState)
            {
                iOutputState = m_piOutputStateID[i];
                break;
            }
        }

        return iOutputState;
    }
}

/// <summary>
/// Holds states keyed by ID plus the current state; each transition asks the current state for its
/// next state.
/// </summary>
public class FSMMgr
{
    public int m_iLastInputState;
    public int m_iCurState;

    // <key value> 각 state에 대한 값을 List
    private Dictionary<int, FSMState> m_dicFSMStates = new Dictionary<int, FSMState>();
    
    // 들어온 Input State에 대해 Start state 설정
    public FSMMgr(int iStateID)
    {
        m_iCurState = iStateID;
    }

    ~FSMMgr()
    {
    }

    // Call From StateMgr(CharObj.cs)
    // 포인터로 전달되는 State IDdp 따라 분류하여 dictionary에 추가
    public void AddState(FSMState pNewState)
    {
        // Duplicate IDs are ignored; the first state added keeps the key.
        if (m_dicFSMStates.ContainsKey(pNewState.m_iStateID))
            return;

        // Dictionary에 state추가
        m_dicFSMStates.Add(pNewState.m_iStateID, pNewState);
    }

    public void DeleteState(int iStateID)
    {
        // Dictionary에 daat에 stateID에 대한 key값 지움
        m_dicFSMStates.Remove(iStateID);
    }

    public void SetState(int iStateID)
    {
        m_iCurState = iStateID;
    }

    public FSMState GetState(int iStateID)
    {
        FSMState pFindState = null;
        if (m_dicFSMStates.ContainsKey(iStateID))
        {
            pFindState = m_dicFSMStates[iStateID];                  // <string, int>에서 (.first, .second)같은 느낌, stateID에 해당하는 state값을 가져옴
        }

        return pFindState;
    }

    public int StateTransition(int iInputState)
    {
        // State 0 is treated as no state and never transitions.
        if (0 == m_iCurState)
            return m_iCurState;

        // dictionary에 연결된 FSMstate에서 다음에 올 state ID값을 FSMState형 변수에 대입
        FSMState pFSMState = GetState(m_iCurState);
        // If the current ID was never added or was deleted, the state stays as it is and
        // m_iLastInputState is not updated.
        if (null == pFSMState)
            return m_iCurState;

        // 들어온 state
        m_iLastInputState = iInputState;

        // 들어온 input state로 그 다음 출력될 state 가져옴
        m_iCurState = pFSMState.GetOutPut(iInputState);

        return m_iCurState;
    }

    public bool GetCurrentStateInfo(eStateType eStateID)
    {
        if ((int)eStateID == m_iCurState)
            return true;

        return false;
    }
}
