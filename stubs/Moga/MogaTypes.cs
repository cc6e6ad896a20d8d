// Stand-in for the Moga controller SDK's types; only their names are used, they hold nothing.
public class Moga_Controller { }

public class Moga_ControllerManager { }
