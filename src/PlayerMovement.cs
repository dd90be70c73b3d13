/*
 * Moves the player through a CharacterController on two separate paths: Move sets a
 * camera-relative direction and a speed factor that Update applies and decays each frame, while
 * Jump sets the vertical velocity _playerY that Fall integrates. PlayerInput drives it each frame,
 * calling Move, Charge, Fall and then Jump, and sets Crouching; LongJumping gates steering and
 * speed decay. ChargeVal and Charged are shared with PlayerInput's attack code, and a static
 * instance set in Awake serves callers with no Inspector reference.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Animator playerAnimator;

    /// <summary>
    /// Base speed scale; Sprint, ResetSpeed and AddSlowFactor overwrite it, each relative to values
    /// captured in Start.
    /// </summary>
    [SerializeField] public float _moveSpeed;
    [SerializeField] private float _shortJumpSpeed;
    [SerializeField] private float _highJumpSpeed;
    [SerializeField] private float _chargeJumpSpeed;
    [SerializeField] private float _fallSpeed;

    public CharacterController _charctrl;

    /// <summary>
    /// Camera-relative direction from the last walking Move; only its direction counts, since
    /// Update normalizes it.
    /// </summary>
    public Vector3 _movement;
    /// <summary>
    /// Steering gathered during a long jump; Update normalizes it and scales it by 0.15, so it
    /// bends the jump far less than walking input.
    /// </summary>
    private Vector3 _longJumpMovementOffset;

    public float _originalSpeed;
    /// <summary>
    /// Speed factor: 1 after a walking Move, 2 at a long jump start, decayed toward 0 by Update
    /// except while LongJumping.
    /// </summary>
    private float _currentSpeed;
    private float _sprintSpeed;

    private bool _grounded;
    /// <summary>
    /// Vertical velocity, not a position: Jump sets it, Fall subtracts gravity from it and moves by
    /// it.
    /// </summary>
    public float _playerY;

    public GameObject MainCamera;
    public bool Locked; //custom var to control player movement
    public bool Walking;
    public bool Crouching;
    public float ChargeVal = 0;
    public bool Charged = false;

    public bool LongJumping = false;

    private static PlayerMovement instance;

    private void Awake()
    {
        // If several exist, the last one to wake becomes the instance.
        instance = this;
    }

    public static PlayerMovement getInstance()
    {
        return instance;
    }

    void Start()
    {
        _charctrl = GetComponent<CharacterController>();

        _movement = new Vector3(0, 0, 0);
        _longJumpMovementOffset = new Vector3(0, 0, 0);

        _originalSpeed = _moveSpeed;
        _currentSpeed = 0;
        // Sprint speed is fixed here as double the starting speed, so later changes to _moveSpeed
        // don't alter it.
        _sprintSpeed = _moveSpeed * 2;

        Crouching = false;
        ChargeVal = 0;
        Charged = false;

        _playerY = 0;
    }

    void Update()
    {
        // Example: _moveSpeed 10, _currentSpeed 1 and deltaTime 0.02 give a 0.2 unit step; a zero
        // vector normalizes to zero, so with no direction and no offset there is no step.
        _charctrl.Move((_movement.normalized + _longJumpMovementOffset.normalized * .15f) * _moveSpeed * _currentSpeed * Time.deltaTime);

        // Decay stops while long jumping, so the jump keeps speed 2 until Fall clears LongJumping
        // on landing.
        if (!LongJumping)
        {
            float slowFactor;
            // Crouching after a walk decays fast down to 1, then at 1 per second, leaving time for
            // a long jump; standing decays at 8 per second, so speed 1 stops in 0.125 s.
            if (Crouching)
            {
                if (_currentSpeed > 1)
                {
                    slowFactor = 8;
                }
                else
                {
                    slowFactor = 1;
                }
            }
            else
            {
                slowFactor = 8;
            }
            _currentSpeed -= slowFactor * Time.deltaTime;
            if (_currentSpeed < 0)
            {
                _currentSpeed = 0;
            }
        }
    }

    public void Move(float horizontal, float vertical)
    {
        float cameraY = MainCamera.transform.eulerAngles.y;
        float cameraYRad = cameraY * Mathf.Deg2Rad;
        // Heading from the stick: (0,1) gives vertical/0 = +infinity and Atan π/2, so -90 degrees,
        // and with the +90 below the player faces the camera's yaw; (1,0) faces yaw+90, and
        // negative horizontal shifts by -π to cover the left half.
        float neg_angle = -Mathf.Atan(vertical / horizontal);

        if (horizontal < 0) {
            neg_angle -= Mathf.PI;
        }

        float neg_angleDirection = neg_angle * Mathf.Rad2Deg;

        if (LongJumping){
            // Rotates the input by the camera yaw; in the air it only adds to the offset, scaled
            // by deltaTime, and leaves the facing unchanged.
            _longJumpMovementOffset += new Vector3(horizontal * Mathf.Cos(cameraYRad) + vertical * Mathf.Sin(cameraYRad), 0.0f, vertical * Mathf.Cos(cameraYRad) - horizontal * Mathf.Sin(cameraYRad)) * Time.deltaTime;

            return;
        }

        // Crouching ignores movement input, keeping _movement and _currentSpeed for the decay in
        // Update.
        if (!Crouching)
        {
            // Walking clears any leftover long-jump steering.
            _longJumpMovementOffset = Vector3.zero;
            _movement = new Vector3(horizontal * Mathf.Cos(cameraYRad) + vertical * Mathf.Sin(cameraYRad), 0.0f, vertical * Mathf.Cos(cameraYRad) - horizontal * Mathf.Sin(cameraYRad));

            _currentSpeed = 1;

            transform.eulerAngles = new Vector3(transform.eulerAngles.x, neg_angleDirection + cameraY + 90, transform.eulerAngles.z);

            AudioManager.Instance.PlayWalkClip();
        }
    }

    public void Charge()
    {

        if (ChargeVal == 50)
        {
            Charged = true;
            playerAnimator.SetBool("Charged", true);
        }
        else
        {
            playerAnimator.SetBool("Charged", false);
        }

        if (Crouching && _currentSpeed == 0) {
            playerAnimator.SetBool("Charging", true);
            // Lerp with t = ChargeVal/50 + deltaTime adds 50·deltaTime per frame and clamps at 50;
            // at 50 fps that is +1 a frame, full after about one second of crouching still.
            ChargeVal = Mathf.Lerp(0, 50, ChargeVal / 50 + Time.deltaTime);
        }
        else if(ChargeVal != 50){
            playerAnimator.SetBool("Charging", false);
            ChargeVal = 0;
        }
    }

    public void Crouch()
    {
    }

    public bool Jump()
    {

        // Returns false and plays no sound while airborne.
        if (!_charctrl.isGrounded) {
            return false;
        }

        AudioManager.Instance.PlayJumpClip();

        // A long jump needs speed left from walking: Move sets no speed while crouching, so it
        // must still be above 0.3 from the decay, which from speed 1 means within 0.7 s of
        // crouching.
        if (Crouching && _currentSpeed > .3f && PlayerUnlocks.hasHighJump)
        {
            LongJumping = true;
            // Adds to the current vertical velocity instead of replacing it, and Fall holds that
            // near -0.5 on the ground, so the result is a little under 0.8 of the high jump speed.
            _playerY += .8f * _highJumpSpeed;
            _currentSpeed = 2;
        }
        else if((int)ChargeVal == 50) { //charged jump
            if(PlayerUnlocks.hasHighJump){
                _playerY = _chargeJumpSpeed;
            }
            else{
                _playerY = _shortJumpSpeed;
            }
            // A charged jump spends ChargeVal but leaves Charged as it is.
            ChargeVal = 0;
        }
        else
        {
            if(PlayerUnlocks.hasHighJump){
                _playerY = _highJumpSpeed;
            }
            else{
                _playerY = _shortJumpSpeed;
            }
        }

        return true;
    }

    public void Fall()
    {
        // On landing the velocity resets to a small downward -0.5 instead of growing without
        // limit, keeping a steady push onto the ground, and any long jump ends.
        if (_charctrl.isGrounded && _playerY < 0) {
            LongJumping = false;
            _playerY = -.5f;
        }

        _playerY -= _fallSpeed * Time.deltaTime; //Acceleration while falling
        // Multiplied by deltaTime again because _playerY is a velocity; the product is this
        // frame's displacement.
        _charctrl.Move(new Vector3(0, _playerY, 0) * Time.deltaTime);
    }
    
    public void AddSlowFactor(float slowFactor)
    {
        // Example: original 10 and slowFactor 0.2 give 8; slowFactor 0.8 gives 2, raised to the
        // floor of 5, so speed never drops below half. Each call starts from _originalSpeed, so
        // calls don't stack.
        float slowedSpeed = _originalSpeed * (1 - slowFactor);
        _moveSpeed = Mathf.Max(slowedSpeed, _originalSpeed / 2);
    }
    public void Sprint() {
        _moveSpeed = _sprintSpeed;
    }
    public void ResetSpeed() {
        _moveSpeed = _originalSpeed;
    }

    public bool isGrounded() { 
        return _charctrl.isGrounded;
    }

    public void testStart()
    {
        _charctrl = GetComponent<CharacterController>();

        // Repeats Start's reset with _moveSpeed set to 13, giving an original speed of 13 and a
        // sprint speed of 26 whatever the Inspector holds.
        _moveSpeed = 13;

        _movement = new Vector3(0, 0, 0);
        _longJumpMovementOffset = new Vector3(0, 0, 0);
         _originalSpeed = _moveSpeed;
        _currentSpeed = 0;
        _sprintSpeed = _moveSpeed * 2;

        Crouching = false;
        ChargeVal = 0;
        Charged = false;

        _playerY = 0;
    }

    public void testUpdate()
    {
        // Same step and decay as Update, callable directly.
        _charctrl.Move((_movement.normalized + _longJumpMovementOffset.normalized * .15f) * _moveSpeed * _currentSpeed * Time.deltaTime);

        if (!LongJumping)
        {
            float slowFactor;
            if (Crouching)
            {
                if (_currentSpeed > 1)
                {
                    slowFactor = 8;
                }
                else
                {
                    slowFactor = 1;
                }
            }
            else
            {
                slowFactor = 8;
            }
            _currentSpeed -= slowFactor * Time.deltaTime;
            if (_currentSpeed < 0)
            {
                _currentSpeed = 0;
            }
        }
    }
}
