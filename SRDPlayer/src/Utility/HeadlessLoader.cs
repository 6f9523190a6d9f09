using System;
using System.Runtime.InteropServices;
using Assimp;
using Assimp.Managed;
using UnityEngine;

// Loads models and their animations. It is not a singleton nor is it bound to a GameObject.

namespace Utility
{
	using Model = Assimp.Model;
	public static class HeadlessLoader
	{
		// Delegate references. These must be stored so they stay alive while native code uses them.
		private static ProgressDelegate modelProgressCallback;
		/// <summary>
		/// Static and shared across calls, so only one Load at a time keeps each handle paired with
		/// its Free.
		/// </summary>
		private static ProgressDelegate animationProgressCallback;
		
		private static GCHandle modelGch;
		private static GCHandle animationGch;
        
		/// <summary>
		/// Used for both model and animation import so they share handedness and winding.
		/// Left-handed matches Unity, and the winding flip keeps faces front-facing.
		/// </summary>
		public const aiPostProcessSteps PFLAGS = aiPostProcessSteps.aiProcess_MakeLeftHanded | aiPostProcessSteps.aiProcess_Triangulate | aiPostProcessSteps.aiProcess_ImproveCacheLocality | aiPostProcessSteps.aiProcess_FlipWindingOrder;
		
		// This function is bound to the model import progress.
		private static void ReceiveModelProgress(float percent) { }
		private static void ReceiveAnimationProgress(float percent) { }

		/// <summary>
		/// The model is loaded first, then animations from the same path. Animations are processed
		/// onto the state built from the model, so this order is required.
		/// </summary>
		public static ModelUUID Load(ModelLoadDataPacket packet)
		{
			ModelUUID state = null;
			using (Model model = new Model())
			{
				// Callback. Assign a managed method to this delegate to monitor the loading progress of the model.
				modelProgressCallback = ReceiveModelProgress;

				// Converting a managed method to unmanaged code. GCHandle and GetFunctionPointerForDelegate must be used to prevent garbage collection.
				modelGch = GCHandle.Alloc(modelProgressCallback);
				Marshal.GetFunctionPointerForDelegate(modelProgressCallback);
				
				// Set before the loader params and LoadModel.
				if(GameController.Instance.m_EnableNativeLogging)
					model.EnableNativeLogging();

				model.SetModelLoaderParams(packet.Path,modelProgressCallback, false, PFLAGS);
				model.LoadModel();

				// Freed once LoadModel returns, so the native side must not invoke the callback
				// after loading.
				modelGch.Free();
				
				// Runs inside the using block so the model is not yet disposed.
				state = InitiateModelDataProcessing(model, packet);

				// Fires before animations load; listeners see model data only.
				GlobalModelLoaderEvents.OnAnyAssimpModelDataProcessedEvent?.Invoke(state);
			}

			using (Animations anims = new Animations())
			{
					// Callback. Assign a managed method to this delegate to monitor the loading progress of the animations.
					animationProgressCallback = ReceiveAnimationProgress;
                
					// Converting a managed method to unmanaged code. GCHandle and GetFunctionPointerForDelegate must be used to prevent garbage collection.
					animationGch = GCHandle.Alloc(animationProgressCallback);
					Marshal.GetFunctionPointerForDelegate(animationProgressCallback);
                
					anims.SetLoadAnimationParams(packet.Path,animationProgressCallback, false, PFLAGS);
					anims.LoadAnimations();
                
					animationGch.Free();
					
					AnimationsProcessor.Process(state,anims);

					GlobalModelLoaderEvents.OnAnyAssimpAnimationDataProcessedEvent?.Invoke(state);
				
			}

			return state;
		}

		/// <summary>
		/// Materials are processed before meshes, which also receive the material list. Texture
		/// batches run once after all other processors.
		/// </summary>
		private static ModelUUID InitiateModelDataProcessing(Model model, ModelLoadDataPacket packet)
		{
			ModelUUID state = StateProcessor.Create(model, packet);
			
			MaterialProcessor.Process(state, model);
			
			NodeProcessor.Process(state, model.rootNode);

			MeshProcessor.Process(state, model.meshes, model.materials);
			
			TextureProcessor.ProcessBatches();
			return state;
		}

	}
}
