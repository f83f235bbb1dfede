namespace SydaTia.Game
{
    /// <summary>
    /// Controller of the robot on the ground. The robot's animation follows the elevator's
    /// deliveries in ElevatorHome, so Init, Update and Release have nothing to do here.
    /// </summary>
    public class RobotController : IEntityController
    {
        public RobotController(RobotView view)
        {
        }

        public void Init()
        {
        }

        public void Update()
        {
        }

        public void Release()
        {
        }
    }
}
