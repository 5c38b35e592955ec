using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions: one Player map with Move (w/a/s/d and the arrows), Run (left shift),
/// Interaction (e and enter) and Esc (escape). Every instance has its own actions.
/// </summary>
public class InputMaster
{
    private readonly InputActionMap m_Player = new InputActionMap("Player");

    public PlayerActions Player { get; }

    public InputMaster()
    {
        Player = new PlayerActions
        {
            Move = m_Player.AddAction("Move"),
            Run = m_Player.AddAction("Run"),
            Interaction = m_Player.AddAction("Interaction"),
            Esc = m_Player.AddAction("Esc")
        };
        Player.Move.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/w").With("Down", "<Keyboard>/s").With("Left", "<Keyboard>/a").With("Right", "<Keyboard>/d");
        Player.Move.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/upArrow").With("Down", "<Keyboard>/downArrow").With("Left", "<Keyboard>/leftArrow").With("Right", "<Keyboard>/rightArrow");
        Player.Run.AddBinding("<Keyboard>/leftShift");
        Player.Interaction.AddBinding("<Keyboard>/e");
        Player.Interaction.AddBinding("<Keyboard>/enter");
        Player.Esc.AddBinding("<Keyboard>/escape");
    }

    public void Enable()
    {
        m_Player.Enable();
    }

    public void Disable()
    {
        m_Player.Disable();
    }

    public class PlayerActions
    {
        public InputAction Move;
        public InputAction Run;
        public InputAction Interaction;
        public InputAction Esc;
    }
}
