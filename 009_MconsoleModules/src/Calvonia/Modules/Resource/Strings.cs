/*
 * Fixed English labels for the controller data page's functions; each property returns a constant
 * string.
 */
namespace Calvonia.Modules.Resource
{
    /// <summary>
    /// Names of the controller functions on the controller data page.
    /// </summary>
    public static class Strings
    {
        public static string find_controller => "Find controller";
        public static string send_data => "Send data";
        /// <summary>
        /// Some property names differ from their text, as here and for Stants_by. Code refers to
        /// the name, so the text can change freely while a rename breaks every reference.
        /// </summary>
        public static string set_throttle => "Set threshold";
        public static string circulation_time => "Cycle time";
        public static string absolutely_zero => "Absolute zero";
        public static string object_target_set => "Object target";
        public static string acquisition_time => "Acquisition time";
        public static string stop_sampling => "Stop sampling";
        public static string sampling_rates => "Sampling rate";
        public static string Protective_gas_gasonl => "Protective gas on";
        public static string Stants_by => "Standby";
        public static string stepper_motor_speed => "Stepper motor speed";
        public static string stepper_motor_start => "Stepper motor start";
        public static string stepper_motor_reverse => "Stepper motor reverse";
        public static string stepper_motor_stop => "Stepper motor stop";
        public static string stepper_motor_step => "Stepper motor step";
    }
}
