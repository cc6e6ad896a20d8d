using UnityEngine;


/// <summary>
/// Placeholder input layer that never reports a controller; every query below returns false
/// regardless of hardware.
/// </summary>
public sealed class scMoga
{
		static Moga_Controller obMogaLink = null;
		static Moga_ControllerManager obMogaManager = null;
		
	
		public static Vector2 MogaStick0 = new Vector2(0, 0);
		public static Vector2 MogaStick1 = new Vector2(0, 0);
		public static Vector2 MogaStick2 = new Vector2(0, 0);
		public static Vector2 MogaDpad = new Vector2(0, 0); // D-pad of Moga
		
		public static bool MogaL1 = false;  // L1 button		
		public static bool MogaR1 = false; // R1 button
		public static bool MogaL2 = false; // L2 button
		public static bool MogaR2 = false; // R2 button	
		public static bool MogaAny = false; // any button pressed	   
	
		/// <summary>
		/// Empty, like MogaUpdate, so calling either at startup or every frame has no effect.
		/// </summary>
		public static void MogaInit(){
		}// End of Moga Init
		
		/// <summary>
		/// Always false, so any check for a connected controller fails.
		/// </summary>
		public static bool IsMogaConnected(){
			bool bConnected = false;
			return bConnected;
		}// End of IsMogaConnected	
	
		public static void MogaUpdate(){
		}// End of MOGAUpdate
		
		public static bool ThumbL(){ // thumb L button
			
			return false;
		}
		
		public static bool ThumbR(){ // thumb R button
			
			return false;
		}
		
		public static bool Start(){ //  start button
			
			return false;
		}

		public static bool Select(){ // select button
			
			return false;
		}
		
		public static bool BtnA(){ //  A button
			
			return false;
		}		
		
		public static bool BtnB(){ // B button
			
			return false;
		}
		
		public static bool BtnX(){ // X button
			
			return false;
		}
		
		public static bool BtnY(){ // Y button
			
			return false;
		}
		
		/// <summary>
		/// Returns false independently of the MogaAny field; nothing here links the two.
		/// </summary>
		public static bool Any(){ // any button
			
			return false;
		}
		

		private static bool GetButtonState(int iKeycode, int iBounceIndex){
			
			return false;
		}

		
}
